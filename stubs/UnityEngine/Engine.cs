// Stand-in for the Unity engine (headless): the frame driver the host and the tests run (Unity's player loop), and the scene it keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending { public Object obj; public float due; }
		class InvokeCall { public MonoBehaviour owner; public string method; public float due; public float rate; public int frame; }

		static List<GameObject> s_objects = new List<GameObject>();
		static List<Behaviour> s_behaviours = new List<Behaviour>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<InvokeCall> s_invokes = new List<InvokeCall>();
		static List<Pending> s_destroys = new List<Pending>();
		static List<string> s_levelNames = new List<string>();
		static Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
		static Dictionary<Type, Dictionary<string, List<MethodInfo>>> s_methods = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();
		static string s_pendingLevel;
		internal static bool s_inEndOfFrame;

		// Length of one frame in game seconds (before Time.timeScale).
		public static float FrameSeconds = 1f / 30f;
		// Exceptions thrown by scripts during callbacks (Unity logs them and goes on).
		public static readonly List<Exception> Exceptions = new List<Exception>();

		// ---- frames ----

		public static void Step()
		{
			// Step sends no FixedUpdate, physics or rendering messages, unlike Unity's player
			// loop.
			Time.BeginFrame(FrameSeconds);
			if (s_pendingLevel != null) BuildLevel();
			RunStarts();
			foreach (Behaviour b in s_behaviours.ToArray())
				if (b.m_onEnabled && b.m_started && !b.m_destroyed) Call(b, "Update", null, false);
			RunInvokes();
			WaitForAsync();
			RunCoroutines(false);
			foreach (Behaviour b in s_behaviours.ToArray())
				if (b.m_onEnabled && b.m_started && !b.m_destroyed) Call(b, "LateUpdate", null, false);
			RunDestroys();
			s_inEndOfFrame = true;
			RunCoroutines(true);
			s_inEndOfFrame = false;
			RunDestroys();
		}

		public static bool RunUntil(Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond()) return true;
				Step();
			}
			return cond();
		}

		public static void Reset()
		{
			foreach (GameObject go in SceneObjects())
				if ((object)go.m_transform.m_parent == null) DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_invokes.Clear();
			s_destroys.Clear();
			s_levelNames.Clear();
			s_levels.Clear();
			s_pendingLevel = null;
			s_inEndOfFrame = false;
			Exceptions.Clear();
			FrameSeconds = 1f / 30f;
			Time.Reset();
			Application.Reset();
			Resources.Reset();
		}

		// ---- levels ----

		public static void RegisterLevel(string name, Action build)
		{
			if (!s_levels.ContainsKey(name)) s_levelNames.Add(name);
			s_levels[name] = build;
		}
		public static void RegisterLevel(string name, Type rootBehaviour)
		{
			// A level that ships a view (Resources/Level/<name>.prefab) is built from its nodes; else a blank placeholder.
			RegisterLevel(name, delegate
			{
				GameObject view = Resources.LoadView("Level/" + name);
				GameObject go = (object)view == null ? GameObject.CreatePlaceholder(name, false) : (GameObject)Object.Instantiate(view);
				go.name = name;
				if (go.GetComponents(rootBehaviour).Length == 0) go.AddComponent(rootBehaviour);
			});
		}

		// An object of a scene file: a placeholder whose serialized references are filled as its components are added;
		// one that ships a view (Resources/Level/<name>.prefab) is built from its nodes.
		public static GameObject CreateSceneObject(string name)
		{
			GameObject view = Resources.LoadView("Level/" + name);
			if ((object)view == null) return GameObject.CreatePlaceholder(name, false);
			GameObject go = (GameObject)Object.Instantiate(view);
			go.name = name;
			return go;
		}

		internal static string LevelName(int index) { return index >= 0 && index < s_levelNames.Count ? s_levelNames[index] : null; }
		internal static int LevelIndex(string name) { return s_levelNames.IndexOf(name); }

		internal static bool RequestLevel(string name)
		{
			if (name == null || !s_levels.ContainsKey(name))
			{
				LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return false;
			}
			s_pendingLevel = name;
			return true;
		}

		static void BuildLevel()
		{
			string name = s_pendingLevel;
			s_pendingLevel = null;
			foreach (GameObject go in SceneObjects())
				if ((object)go.m_transform.m_parent == null && !go.m_dontDestroy) DestroyNow(go);
			try { s_levels[name](); }
			catch (Exception e) { LogException(e); }
			Application.LevelLoaded(name, LevelIndex(name));
			foreach (Behaviour b in s_behaviours.ToArray())
				if (!b.m_destroyed && b.m_gameObject.m_live) Call(b, "OnLevelWasLoaded", LevelIndex(name), false);
		}

		// ---- application messages ----

		public static void SendApplicationPause(bool paused) { Broadcast("OnApplicationPause", paused); }
		/// <summary>
		/// Only OnApplicationQuit is sent and nothing is disabled or destroyed, whereas Unity goes
		/// on to tear the scene down with OnDisable and OnDestroy.
		/// </summary>
		public static void Quit() { Broadcast("OnApplicationQuit", null); }

		static void Broadcast(string message, object arg)
		{
			foreach (Behaviour b in s_behaviours.ToArray())
				if (!b.m_destroyed && b.m_gameObject.m_live) Call(b, message, arg, false);
		}

		// ---- scene ----

		internal static void Register(GameObject go) { go.m_inScene = true; s_objects.Add(go); }

		internal static GameObject[] SceneObjects()
		{
			List<GameObject> r = new List<GameObject>(s_objects.Count);
			foreach (GameObject go in s_objects) if (!go.m_destroyed) r.Add(go);
			return r.ToArray();
		}

		internal static Component[] Filter(Type type, Component[] all)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in all) if (type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}

		// Brings the life cycle of go and its children in line with activeInHierarchy.
		internal static void RefreshActive(GameObject go)
		{
			if (go.m_destroyed || !go.m_inScene) return;
			bool live = go.activeInHierarchy;
			if (live != go.m_live)
			{
				go.m_live = live;
				foreach (Component c in go.m_components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b == null || b.m_destroyed) continue;
					if (live) Activate(b);
					else Deactivate(b);
					if (go.m_live != live) return;
				}
			}
			foreach (Transform t in go.m_transform.m_children.ToArray()) RefreshActive(t.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b != null && c.m_gameObject.m_live) Activate(b);
		}

		internal static void RefreshEnabled(Behaviour b)
		{
			if (b.m_destroyed || (object)b.m_gameObject == null || !b.m_gameObject.m_live || !b.m_awoken) return;
			if (b.enabled && !b.m_onEnabled) { b.m_onEnabled = true; Call(b, "OnEnable", null, false); }
			else if (!b.enabled && b.m_onEnabled) { b.m_onEnabled = false; Call(b, "OnDisable", null, false); }
		}

		static void Activate(Behaviour b)
		{
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				s_behaviours.Add(b);
				Call(b, "Awake", null, false);
			}
			if (!b.m_destroyed && b.m_gameObject.m_live && b.enabled && !b.m_onEnabled)
			{
				b.m_onEnabled = true;
				Call(b, "OnEnable", null, false);
			}
		}

		static void Deactivate(Behaviour b)
		{
			if (b is MonoBehaviour) StopCoroutines((MonoBehaviour)b, null, null);
			if (b.m_onEnabled) { b.m_onEnabled = false; Call(b, "OnDisable", null, false); }
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (Behaviour b in s_behaviours.ToArray())
				{
					if (b.m_started || !b.m_onEnabled || b.m_destroyed) continue;
					b.m_started = true;
					any = true;
					Call(b, "Start", null, false);
				}
				if (!any) return;
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float t)
		{
			Pending p = new Pending();
			p.obj = obj;
			p.due = t > 0f ? Time.time + t : float.MinValue;
			s_destroys.Add(p);
		}

		static void RunDestroys()
		{
			foreach (Pending p in s_destroys.ToArray())
			{
				if (p.due > Time.time) continue;
				s_destroys.Remove(p);
				if (p.obj) DestroyNow(p.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				Gather(go, tree);
				foreach (GameObject g in tree)
					foreach (Component c in g.m_components.ToArray())
						if (c is Behaviour) Deactivate((Behaviour)c);
				foreach (GameObject g in tree)
				{
					foreach (Component c in g.m_components.ToArray()) DestroyComponent(c);
					g.m_destroyed = true;
					g.m_live = false;
					s_objects.Remove(g);
				}
				Transform t = go.m_transform;
				if ((object)t.m_parent != null) t.m_parent.m_children.Remove(t);
				return;
			}
			Component comp = obj as Component;
			if ((object)comp == null) { obj.m_destroyed = true; return; }
			if (comp is Transform) { LogError("Destroying the transform component is not permitted; destroy the GameObject instead."); return; }
			if (comp is Behaviour) Deactivate((Behaviour)comp);
			DestroyComponent(comp);
			comp.m_gameObject.m_components.Remove(comp);
		}

		static void Gather(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform t in go.m_transform.m_children.ToArray()) Gather(t.gameObject, tree);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_destroyed) return;
			Behaviour b = c as Behaviour;
			if ((object)b != null && b.m_awoken) Call(b, "OnDestroy", null, false);
			c.m_destroyed = true;
			if ((object)b == null) return;
			s_behaviours.Remove(b);
			if (b is MonoBehaviour) { StopCoroutines((MonoBehaviour)b, null, null); CancelInvoke((MonoBehaviour)b, null); }
		}

		// ---- messages ----

		static List<MethodInfo> Methods(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!s_methods.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, List<MethodInfo>>();
				for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.IsGenericMethodDefinition || m.GetParameters().Length > 1) continue;
						List<MethodInfo> l;
						if (!byName.TryGetValue(m.Name, out l)) byName[m.Name] = l = new List<MethodInfo>();
						l.Add(m);
					}
				s_methods[type] = byName;
			}
			List<MethodInfo> r;
			return byName.TryGetValue(name, out r) ? r : null;
		}

		// Picks the method a message goes to: with an argument, one taking it before one taking none; without, the other way round.
		static MethodInfo Pick(Type type, string name, object arg)
		{
			List<MethodInfo> ms = Methods(type, name);
			if (ms == null) return null;
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
			}
			return arg == null ? (none ?? one) : (one ?? none);
		}

		// Calls a message on a behaviour; a method that returns IEnumerator runs as a coroutine unless asked for the routine.
		internal static object CallMethod(Behaviour b, string name, object arg, bool wantRoutine)
		{
			MethodInfo m = Pick(b.GetType(), name, arg);
			if (m == null) return null;
			object r = null;
			try { r = m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (Exception e) { LogException(e); return null; }
			// Any message whose method returns IEnumerator becomes a coroutine here, Update and
			// LateUpdate included, which Unity refuses to run as coroutines.
			if (!wantRoutine && r is IEnumerator && b is MonoBehaviour) StartCoroutine((MonoBehaviour)b, (IEnumerator)r, name);
			return r;
		}

		static void Call(Behaviour b, string name, object arg, bool wantRoutine) { CallMethod(b, name, arg, wantRoutine); }

		internal static bool Send(GameObject go, string name, object arg)
		{
			if (go.m_destroyed || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_destroyed || Pick(mb.GetType(), name, arg) == null) continue;
				any = true;
				CallMethod(mb, name, arg, false);
			}
			return any;
		}

		internal static void LogError(string message) { Debug.LogError(message); }
		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) { LogError("StartCoroutine: routine is null"); return null; }
			if (!owner || !owner.m_gameObject.activeInHierarchy)
			{
				LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine, name);
			s_coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
		{
			foreach (Coroutine c in s_coroutines)
				if ((object)c.m_owner == owner && (name == null || c.m_methodName == name) && (routine == null || c.m_routine == routine)) c.Stop();
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (c.Ready(endOfFrame)) c.Advance();
			s_coroutines.RemoveAll(delegate(Coroutine c) { return c.m_done; });
		}

		static int s_requests;

		// Network stand-ins (WWW, HTTP requests) call these around a request in flight.
		public static void RequestStarted() { Interlocked.Increment(ref s_requests); }
		public static void RequestEnded() { Interlocked.Decrement(ref s_requests); }

		// While a request is in flight or a coroutine waits on a download, a frame lasts as long on the real clock,
		// so game time (time-outs) keeps pace with the network.
		static void WaitForAsync()
		{
			DateTime end = DateTime.UtcNow.AddSeconds(FrameSeconds);
			while (DateTime.UtcNow < end && (Volatile.Read(ref s_requests) > 0 || s_coroutines.Exists(delegate(Coroutine c) { return c.WaitsOnAsync(); })))
				Thread.Sleep(1);
		}

		// ---- invoke ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			InvokeCall i = new InvokeCall();
			i.owner = owner;
			i.method = method;
			i.due = Time.time + time;
			i.rate = rate;
			i.frame = Time.frameCount;
			s_invokes.Add(i);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(delegate(InvokeCall i) { return (object)i.owner == owner && (method == null || i.method == method); });
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_invokes.Exists(delegate(InvokeCall i) { return (object)i.owner == owner && (method == null || i.method == method); });
		}

		static void RunInvokes()
		{
			foreach (InvokeCall i in s_invokes.ToArray())
			{
				if (!s_invokes.Contains(i) || i.due > Time.time || i.frame >= Time.frameCount) continue;
				if (!i.owner) { s_invokes.Remove(i); continue; }
				if (!i.owner.m_gameObject.activeInHierarchy) continue;
				if (i.rate > 0f) { i.due += i.rate; i.frame = Time.frameCount; }
				else s_invokes.Remove(i);
				// With no argument, Pick may still choose a method taking one reference-type
				// parameter and pass it null, where Unity's Invoke calls only methods without
				// parameters.
				CallMethod(i.owner, i.method, null, false);
			}
		}

		// ---- instantiate ----

		internal static Object Clone(Object original, bool pose, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = (object)comp != null ? comp.m_gameObject : original as GameObject;
			if ((object)src == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject dst = CloneTree(src, null, map, made);
			dst.name = src.name + "(Clone)";
			dst.m_transform.localPosition = pose ? position : src.m_transform.position;
			dst.m_transform.localRotation = pose ? rotation : src.m_transform.rotation;
			foreach (Component c in made) RemapFields(c, map);
			List<GameObject> tree = new List<GameObject>();
			Gather(dst, tree);
			foreach (GameObject g in tree) { g.m_asset = false; Register(g); }
			RefreshActive(dst);
			return (object)comp != null ? map[comp] : dst;
		}

		// A copy of a view node beside it (Resources view files), its references pointing into the copy; answers the new components.
		internal static List<Component> CopyNode(GameObject src, string name)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			CloneTree(src, src.m_transform.m_parent, map, made).name = name;
			foreach (Component c in made) RemapFields(c, map);
			return made;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.m_activeSelf = src.m_activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			dst.m_placeholder = src.m_placeholder;
			dst.m_placeholderDepth = src.m_placeholderDepth;
			Transform st = src.m_transform, dt = dst.m_transform;
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			if ((object)parent != null) { dt.m_parent = parent; parent.m_children.Add(dt); }
			map[src] = dst;
			map[st] = dt;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)c.ShallowCopy();
				ResetUnserialized(n);
				n.m_gameObject = dst;
				Behaviour b = n as Behaviour;
				if ((object)b != null) { b.m_awoken = false; b.m_onEnabled = false; b.m_started = false; }
				dst.m_components.Add(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform ch in st.m_children) CloneTree(ch.gameObject, dt, map, made);
			return dst;
		}

		// Unity copies only what it serializes: a script's other fields start as a new instance of the script has them.
		static void ResetUnserialized(Component n)
		{
			Type type = n.GetType();
			if (type.Assembly == typeof(Object).Assembly) return;
			object fresh = null;
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					bool serialized = !f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
						&& !typeof(Delegate).IsAssignableFrom(ft) && (!ft.IsGenericType || ft.GetGenericTypeDefinition() == typeof(List<>))
						&& (ft.IsValueType || ft.IsArray || ft.IsGenericType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft) || ft.Assembly == typeof(Object).Assembly || ft.IsSerializable);
					if (serialized) continue;
					if (fresh == null) fresh = Activator.CreateInstance(type, true);
					f.SetValue(n, f.GetValue(fresh));
				}
		}

		// Points the copied fields at the copies of objects inside the copied hierarchy; arrays and lists (ArrayList too) get copies of their own.
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					object n = Remap(v, map);
					if (n != v) f.SetValue(c, n);
				}
		}

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object r; return map.TryGetValue(o, out r) ? r : o; }
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			Type type = v.GetType();
			if (!type.IsValueType && !type.IsArray && !type.IsGenericType && !(v is string) && !(v is Delegate) && type.IsSerializable)
			{
				// a serialized plain class is copied with the component, as Unity deserializes it anew
				object n = s_memberwiseClone.Invoke(v, null);
				for (Type t = type; t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, Remap(f.GetValue(v), map));
				return n;
			}
			if (v is ArrayList || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
			{
				IList l = (IList)Activator.CreateInstance(type);
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			return v;
		}

		// ---- placeholders ----

		const int MaxPlaceholderDepth = 4;

		// Gives a component added to a placeholder what a prefab would have wired: a placeholder child for each null
		// serialized reference to a GameObject or component, and empty strings, arrays and lists.
		internal static void FillPlaceholderFields(Component c)
		{
			// No Unity counterpart: Unity creates no objects, strings or collections to fill a
			// component's null references when it is added.
			GameObject go = c.m_gameObject;
			for (Type t = c.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					if (f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					if (ft == typeof(string)) v = "";
					else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
					else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) && !ft.IsAbstract && Fillable(go, ft))
					{
						// A child of the field's name (a node of a view) is the reference; else a new placeholder child, or for a
						// field named as a prefab a placeholder asset outside the tree (copied only when instantiated).
						Transform named = go.m_transform.FindPath(new[] { f.Name }, 0, false);
						bool prefab = (object)named == null && f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
						GameObject child = (object)named != null ? named.gameObject : GameObject.CreatePlaceholder(f.Name, go.m_asset || prefab);
						if ((object)named == null) child.m_placeholderDepth = go.m_placeholderDepth + 1;
						if ((object)named == null && !prefab) child.m_transform.SetParent(go.m_transform, false);
						v = ft == typeof(GameObject) ? (object)child : ft == typeof(Transform) ? child.m_transform : (object)named != null && child.GetComponents(ft).Length > 0 ? child.GetComponents(ft)[0] : child.AddComponent(ft);
					}
					if (v != null) f.SetValue(c, v);
				}
		}

		// A reference is filled only a few levels deep and never with a type the object or its parents already carry.
		static bool Fillable(GameObject go, Type ft)
		{
			if (go.m_placeholderDepth >= MaxPlaceholderDepth || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) return false;
			if (ft == typeof(GameObject) || ft == typeof(Transform)) return true;
			for (Transform t = go.m_transform; (object)t != null; t = t.m_parent)
				foreach (Component c in t.gameObject.m_components)
					if (ft.IsInstanceOfType(c) || c.GetType().IsAssignableFrom(ft)) return false;
			return true;
		}
	}
}
