// Stand-in for the Unity engine (headless): AudioClip, an empty sound of a given length (placeholder clips last 0 seconds).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float m_Length;

		public float length { get { return m_Length; } }
	}
}
