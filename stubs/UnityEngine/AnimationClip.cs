// Stand-in for the Unity engine (headless): AnimationClip, a blank clip of a given length (placeholder clips last 0 seconds).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		internal float m_Length;

		public float length { get { return m_Length; } }
		public WrapMode wrapMode;
	}
}
