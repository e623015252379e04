// Stand-in for the Unity engine (headless): Input with no device attached (no touches, no mouse buttons down).
namespace UnityEngine
{
	public static class Input
	{
		static readonly Touch[] s_Touches = new Touch[0];

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		// Throws for an index past touchCount, as Unity does.
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= s_Touches.Length) throw new System.ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }

		// Axes rest at zero with no device attached, so there is nothing to reset.
		public static void ResetInputAxes() { }
	}
}
