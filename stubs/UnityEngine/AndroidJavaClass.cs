// Stand-in for the Unity engine (headless): AndroidJavaClass, a Java class reference with no Android device behind it.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
