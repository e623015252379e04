// Stand-in for the Unity engine (headless): WaitForEndOfFrame, a coroutine resumes at the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
