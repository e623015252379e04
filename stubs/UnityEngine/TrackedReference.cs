// Stand-in for the Unity engine (headless): TrackedReference, the base of engine-tracked handles such as AnimationState.
namespace UnityEngine
{
	public class TrackedReference
	{
	}
}
