// Stand-in for the Unity engine (headless): Resources, the assets built into the game. Prefabs are placeholder objects,
// art is an empty object, and a TextAsset exists only where a file ships for it. A prefab that a job needs ships as a
// view file `<path>.prefab`: one line a node, `child/path : Type field=value ; Type ...` (see README).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			if (path == null) return null;
			string key = type.FullName + ":" + path;
			Object o;
			if (s_cache.TryGetValue(key, out o) && o) return o;
			o = Create(path, type);
			if ((object)o != null) s_cache[key] = o;
			return o;
		}

		// The prefab at the path when a view file ships for it, else null.
		internal static GameObject LoadView(string path) { return FindFile(path + ".prefab") == null ? null : (GameObject)Load(path, typeof(GameObject)); }

		static Object Create(string path, Type type)
		{
			string assetName = Path.GetFileName(path);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string file = FindFile(path);
				if (file != null) { TextAsset t = new TextAsset(File.ReadAllBytes(file)); t.name = assetName; return t; }
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Object prefab;
				string key = typeof(GameObject).FullName + ":" + path;
				if (!s_cache.TryGetValue(key, out prefab) || !prefab)
					s_cache[key] = prefab = BuildView(assetName, FindFile(path + ".prefab"));
				if (type == typeof(Object) || type == typeof(GameObject)) return prefab;
				return ((GameObject)prefab).GetComponent(type);
			}
			return CreateArt(assetName, type);
		}

		// An empty engine object (texture, sound, font, material...) standing for art that is not shipped.
		internal static Object CreateArt(string name, Type type)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type) || typeof(TextAsset).IsAssignableFrom(type)) return null;
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (MissingMethodException) { return null; }
			o.name = name;
			return o;
		}

		// A placeholder prefab carrying the nodes, components and values its view file names.
		static GameObject BuildView(string name, string file)
		{
			GameObject root = GameObject.CreatePlaceholder(name, true);
			if (file == null) return root;
			List<Component> added = new List<Component>();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == '#') continue;
				// "path < source": a copy of the earlier node source beside it, named by the path's last part
				int lt = line.IndexOf('<');
				if (lt > 0) { added.AddRange(Engine.CopyNode(root.transform.FindPath(line.Substring(lt + 1).Trim().Split('/'), 0, true).gameObject, System.IO.Path.GetFileName(line.Substring(0, lt).Trim()))); continue; }
				int colon = line.IndexOf(':');
				string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
				GameObject node = path == "." ? root : root.transform.FindPath(path.Split('/'), 0, true).gameObject;
				if (colon < 0) continue;
				foreach (string spec in line.Substring(colon + 1).Split(';'))
				{
					string[] words = spec.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					if (words.Length == 0) continue;
					if (words[0] == "inactive") { node.SetActive(false); continue; }
					if (words[0].StartsWith("tag=")) { node.tag = words[0].Substring(4); continue; }
					Type type = FindType(words[0]);
					if (type == null) throw new ArgumentException("view " + file + ": no type " + words[0]);
					// The view's values come first; the references it leaves empty are filled after the whole view is built.
					node.m_placeholder = false;
					Component c = node.AddComponent(type);
					node.m_placeholder = true;
					for (int i = 1; i < words.Length; i++) SetValue(root, c, words[i]);
					added.Add(c);
				}
			}
			foreach (Component c in added) Engine.FillPlaceholderFields(c);
			return root;
		}

		static Type FindType(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			return null;
		}

		// field=value: numbers, bools, enums, text, x,y[,z] vectors, and a node path ("." the root) for an object reference.
		static void SetValue(GameObject root, Component c, string assignment)
		{
			int eq = assignment.IndexOf('=');
			string member = assignment.Substring(0, eq), text = assignment.Substring(eq + 1).Replace("%20", " ");	// %20: a space in a node name
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
			System.Reflection.FieldInfo f = null;
			for (Type t = c.GetType(); f == null && t != null; t = t.BaseType) f = t.GetField(member, flags | System.Reflection.BindingFlags.DeclaredOnly);
			System.Reflection.PropertyInfo p = f == null ? c.GetType().GetProperty(member, flags) : null;
			Type ft = f != null ? f.FieldType : p.PropertyType;
			object v;
			string[] n = text.Split(',');
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
			{
				GameObject node = text == "." ? root : root.transform.FindPath(text.Split('/'), 0, true).gameObject;
				v = ft == typeof(GameObject) ? (object)node : node.GetComponent(ft);
			}
			else if ((ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) && !char.IsDigit(text[0]))
			{
				// node paths for an array (or a List) of references
				Type et = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
				Array a = Array.CreateInstance(et, n.Length);
				for (int i = 0; i < n.Length; i++)
				{
					GameObject node = root.transform.FindPath(n[i].Split('/'), 0, true).gameObject;
					a.SetValue(et == typeof(GameObject) ? (object)node : node.GetComponent(et), i);
				}
				v = ft.IsArray ? a : Activator.CreateInstance(ft, a);
			}
			else if (ft.IsArray)
			{
				// a count for an array field: that many new elements
				Array a = Array.CreateInstance(ft.GetElementType(), int.Parse(text));
				for (int i = 0; i < a.Length && ft.GetElementType().IsClass && !typeof(Object).IsAssignableFrom(ft.GetElementType()); i++) a.SetValue(Activator.CreateInstance(ft.GetElementType()), i);
				v = a;
			}
			else if (ft == typeof(Vector3)) v = new Vector3(float.Parse(n[0]), float.Parse(n[1]), n.Length > 2 ? float.Parse(n[2]) : 0f);
			else if (ft == typeof(Vector2)) v = new Vector2(float.Parse(n[0]), float.Parse(n[1]));
			else if (ft.IsEnum) v = Enum.Parse(ft, text);
			else v = Convert.ChangeType(text, ft, System.Globalization.CultureInfo.InvariantCulture);
			if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
		}

		static string FindFile(string path)
		{
			string root = Environment.GetEnvironmentVariable("ZALDENEX_RESOURCES_DIR");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileName(f) == name || (Path.GetFileNameWithoutExtension(f) == name && Path.GetExtension(f) != ".prefab")) return f;
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			List<string> dead = new List<string>();
			foreach (KeyValuePair<string, Object> e in s_cache) if (!e.Value) dead.Add(e.Key);
			foreach (string k in dead) s_cache.Remove(k);
			return new AsyncOperation();
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			List<string> keys = new List<string>();
			foreach (KeyValuePair<string, Object> e in s_cache) if ((object)e.Value == assetToUnload) keys.Add(e.Key);
			foreach (string k in keys) s_cache.Remove(k);
		}

		internal static void Reset() { s_cache.Clear(); }
	}
}
