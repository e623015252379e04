// Stand-in for the Unity engine (headless): AsyncOperation, an engine job a coroutine can wait for; the stand-in's jobs finish at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}
}
