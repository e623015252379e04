// Stand-in for the Unity engine (headless): AssetBundle, a pack of assets downloaded at run time. The stand-in's bundle
// is a UTF-8 list of asset names, one a line; each asset it gives is a placeholder (a prefab object or empty art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class AssetBundle : Object
	{
		string[] m_names;
		Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		/// <summary>
		/// Unlike Unity, which returns null for bytes that are not a bundle, any bytes load here.
		/// </summary>
		AssetBundle(byte[] data)
		{
			List<string> names = new List<string>();
			if (data != null)
				foreach (string line in Encoding.UTF8.GetString(data).Split('\n'))
				{
					string n = line.Trim().TrimStart('\uFEFF');
					if (n.Length > 0 && n.IndexOf('\0') < 0) names.Add(n);
				}
			m_names = names.ToArray();
		}

		public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(binary); }
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(binary); }
		public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? new AssetBundle(File.ReadAllBytes(path)) : null; }

		public Object mainAsset { get { return m_names.Length > 0 ? LoadAsset(m_names[0]) : null; } }

		public string[] GetAllAssetNames() { return (string[])m_names.Clone(); }
		public bool Contains(string name) { return Find(name) != null; }

		string Find(string name)
		{
			foreach (string n in m_names)
				if (string.Equals(n, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(n), name, StringComparison.OrdinalIgnoreCase)) return n;
			return null;
		}

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
		public Object LoadAsset(string name, Type type)
		{
			string n = Find(name);
			if (n == null) return null;
			string key = type.FullName + ":" + n;
			Object o;
			if (m_loaded.TryGetValue(key, out o) && o) return o;
			string assetName = Path.GetFileNameWithoutExtension(n);
			bool prefab = n.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase);
			// Unlike Unity, which returns the asset stored in the bundle, a placeholder is built
			// here: a prefab from Resources/Bundle or a placeholder object, and for other names
			// placeholder art (a Texture2D when only Object is asked).
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || (type == typeof(Object) && prefab))
			{
				if (!prefab) return null;
				// a prefab whose view ships as Resources/Bundle/<name>.prefab is built from it
				GameObject go = Resources.LoadView("Bundle/" + assetName) ?? GameObject.CreatePlaceholder(assetName, true);
				o = type == typeof(GameObject) || type == typeof(Object) ? (Object)go : go.GetComponent(type);
			}
			else o = Resources.CreateArt(assetName, type == typeof(Object) ? typeof(Texture2D) : type);
			if ((object)o != null) m_loaded[key] = o;
			return o;
		}
		public Object Load(string name) { return LoadAsset(name); }
		public Object Load(string name, Type type) { return LoadAsset(name, type); }

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloadAllLoadedObjects)
				foreach (Object o in m_loaded.Values) if (o) Engine.DestroyNow(o);
			m_loaded.Clear();
			m_destroyed = true;
		}
	}
}
