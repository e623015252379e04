// Stand-in for the Unity engine (headless): MeshRenderer, a Renderer for a mesh.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
