// Stand-in for the Unity engine (headless): SystemInfo, describing the headless machine the game runs on.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "Headless Engine"; } }
	}
}
