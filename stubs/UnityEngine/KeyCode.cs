// Stand-in for the Unity engine (headless): KeyCode, the keys src reads (Escape is Android's back key).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}
}
