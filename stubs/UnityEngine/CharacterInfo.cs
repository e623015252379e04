// Stand-in for the Unity engine (headless): CharacterInfo, the metrics of one glyph of a font.
namespace UnityEngine
{
	public struct CharacterInfo
	{
		public int index;
		public float width;
		public int size;
		public FontStyle style;
	}
}
