// Stand-in for the Unity engine (headless): YieldInstruction, the base of the things a coroutine can wait for.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
