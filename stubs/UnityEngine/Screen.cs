// Stand-in for the Unity engine (headless): Screen, the size of a 960x640 landscape phone screen (nothing is shown).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}
}
