// Stand-in for the Unity engine (headless): TouchPhase, the stages of a finger touch.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
