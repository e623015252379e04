// Stand-in for the Unity engine (headless): AndroidJavaObject, a Java object reference with no Android device behind it.
// Calls that yield a Java object give another such reference; the device's ANDROID_ID (Settings.Secure.getString) is made
// once and kept beside the data folders; every other call yields its default (null, 0, false).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		internal static T Answer<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member);
			if (member == "android.provider.Settings$Secure.getString" && typeof(T) == typeof(string)) return (T)(object)AndroidId();
			return default(T);
		}

		static string AndroidId()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.persistentDataPath), "android_id");
			if (!System.IO.File.Exists(path)) System.IO.File.WriteAllText(path, Guid.NewGuid().ToString("N").Substring(0, 16));
			return System.IO.File.ReadAllText(path);
		}

		// With no device the call reaches nothing; it is kept (class, method, arguments), the last ones only.
		public static readonly System.Collections.Generic.List<object[]> Calls = new System.Collections.Generic.List<object[]>();
		public void Call(string methodName, params object[] args)
		{
			if (Calls.Count >= 100) Calls.RemoveAt(0);
			Calls.Add(new object[] { m_ClassName, methodName, args });
		}
		public T Call<T>(string methodName, params object[] args) { return Answer<T>(m_ClassName + "." + methodName); }
		public T Get<T>(string fieldName) { return Answer<T>(m_ClassName + "." + fieldName); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(m_ClassName + "." + methodName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(m_ClassName + "." + fieldName); }

		// No Java reference is held, so there is nothing to release.
		public void Dispose() { }
	}
}
