// Stand-in for the Unity engine (headless): FontStyle, the style a dynamic font renders with.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}
}
