// Stand-in for the Unity engine (headless): Shader, an empty art object known by name.
namespace UnityEngine
{
	public class Shader : Object
	{
		// Shaders are engine assets that are not shipped: each name found stands for one.
		public static Shader Find(string name)
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}
}
