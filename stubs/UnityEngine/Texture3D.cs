// Stand-in for the Unity engine (headless): Texture3D, an empty volume texture.
namespace UnityEngine
{
	public class Texture3D : Texture
	{
	}
}
