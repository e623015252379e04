// Stand-in for the Unity engine (headless): Application, the running player: levels, data folders, platform, URLs.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		static string s_loadedLevelName = "";
		static int s_loadedLevel = -1;
		static bool s_loading;
		static bool s_quit;
		static string s_lastURL;

		public static int targetFrameRate = -1;
		public static bool runInBackground;

		/// <summary>
		/// These values are fixed in this stub, while Unity reports the device's real platform and
		/// language.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }

		public static string loadedLevelName { get { return s_loadedLevelName; } }
		public static int loadedLevel { get { return s_loadedLevel; } }
		public static bool isLoadingLevel { get { return s_loading; } }

		// The last URL the game asked to open (no browser here), and whether Quit was called.
		public static string lastOpenedURL { get { return s_lastURL; } }
		public static bool hasQuit { get { return s_quit; } }

		public static void LoadLevel(string name) { if (Engine.RequestLevel(name)) s_loading = true; }
		public static void LoadLevel(int index) { LoadLevel(Engine.LevelName(index)); }

		internal static void LevelLoaded(string name, int index)
		{
			s_loadedLevelName = name;
			s_loadedLevel = index;
			s_loading = false;
		}

		public static void OpenURL(string url) { s_lastURL = url; Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			if (s_quit) return;
			s_quit = true;
			Engine.Quit();
		}

		/// <summary>
		/// Unity chooses these folders itself, but here they sit under ZALDENEX_DATA_DIR, or
		/// .zaldenex in the user profile, and are created on each read.
		/// </summary>
		static string DataFolder(string sub)
		{
			string root = Environment.GetEnvironmentVariable("ZALDENEX_DATA_DIR");
			if (string.IsNullOrEmpty(root)) root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".zaldenex");
			string dir = Path.Combine(root, sub);
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string persistentDataPath { get { return DataFolder("files"); } }
		public static string temporaryCachePath { get { return DataFolder("cache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		internal static void Reset()
		{
			s_loadedLevelName = "";
			s_loadedLevel = -1;
			s_loading = false;
			s_quit = false;
			s_lastURL = null;
			targetFrameRate = -1;
			runInBackground = false;
		}
	}
}
