// Stand-in for the Unity engine (headless): Resources, the assets built into the game. Prefabs are placeholder objects,
// art is an empty object, and a TextAsset exists only where a file ships for it.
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
					s_cache[key] = prefab = GameObject.CreatePlaceholder(assetName, true);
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

		static string FindFile(string path)
		{
			string root = Environment.GetEnvironmentVariable("ZALDENEX_RESOURCES_DIR");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string full = Path.Combine(root, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name) return f;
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
