// Stand-in for the Unity engine (headless): GameObject, a node of the scene holding components, with placeholder objects for assets that are not shipped.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// GameObject keeps its components in a list, with its Transform first, and registers every
	/// non-asset object with Engine. Lookups, activity checks and messages all work by walking that
	/// list and the Transform tree. Unity's GetComponent never adds a component, but here a
	/// placeholder object creates a missing one on request and lets Engine fill its fields.
	/// FindGameObjectsWithTag returns an empty array for a tag no object carries, where Unity
	/// throws for a tag that is not defined.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_live;			// activeInHierarchy as the life cycle last saw it
		internal bool m_asset;			// a prefab/asset template, not in the scene
		internal bool m_placeholder;	// stands for an engine asset that is not shipped
		internal int m_placeholderDepth;
		internal bool m_dontDestroy;
		internal bool m_inScene;
		string m_tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (!asset) Engine.Register(this);
			m_live = !asset;
		}

		internal static GameObject CreatePlaceholder(string name, bool asset)
		{
			GameObject go = new GameObject(name, asset);
			go.m_placeholder = true;
			return go;
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }

		/// <summary>
		/// Any string is accepted here, while Unity rejects a tag that is not defined in its tag
		/// list.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (m_asset || m_destroyed || !m_activeSelf) return false;
				Transform p = m_transform.m_parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			m_activeSelf = value;
			Engine.RefreshActive(this);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (rooted && (object)go.m_transform.m_parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.m_transform.FindPath(parts, 1, false);
				if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy && go.m_tag == tag) r.Add(go);
			return r.ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type)) return null;
			if (type == typeof(Transform)) return m_transform;
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				RequireComponent rc = (RequireComponent)a;
				foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && (object)FindComponent(req) == null) AddComponent(req);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (m_placeholder) Engine.FillPlaceholderFields(c);
			Engine.ComponentAdded(c);
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in m_components)
				if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if ((object)c == null && m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type)) c = AddComponent(type);
			return c;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_components)
				if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Collect<T>(false, true); }
		public Component[] GetComponents(Type type) { return Engine.Filter(type, Collect<Component>(false, true)); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = Collect<T>(true, includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public Component GetComponentInChildren(Type type)
		{
			Component[] all = Engine.Filter(type, Collect<Component>(true, false));
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return Collect<T>(true, false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect<T>(true, includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Engine.Filter(type, Collect<Component>(true, includeInactive)); }

		// Components of this object (and its children, depth first), skipping inactive objects unless asked.
		internal T[] Collect<T>(bool children, bool includeInactive)
		{
			List<T> r = new List<T>();
			bool active = true;
			for (Transform t = m_transform; (object)t != null; t = t.m_parent) active &= t.gameObject.m_activeSelf;
			if (!children || includeInactive || active) CollectInto(r, children, includeInactive);
			return r.ToArray();
		}
		void CollectInto<T>(List<T> r, bool children, bool includeInactive)
		{
			foreach (Component c in m_components)
				if (c is T && !c.m_destroyed) r.Add((T)(object)c);
			if (!children) return;
			foreach (Transform ch in m_transform.m_children.ToArray())
				if (includeInactive || ch.gameObject.m_activeSelf) ch.gameObject.CollectInto(r, true, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Engine.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (Transform t in Collect<Transform>(true, false))
				any |= Engine.Send(t.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Engine.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
		}

		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_transform; (object)t != null; t = t.m_parent)
				any |= Engine.Send(t.gameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Engine.LogError("SendMessageUpwards " + methodName + " has no receiver! (" + name + ")");
		}
	}
}
