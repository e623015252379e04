// Stand-in for the Unity engine (headless): Font, a dynamic font without glyph art.
// Headless, every printable character has a square glyph as wide as the font size; control characters have none.
namespace UnityEngine
{
	public class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
		{
			info = new CharacterInfo();
			if (char.IsControl(ch)) return false;
			info.index = ch;
			info.size = size;
			info.style = style;
			info.width = char.IsWhiteSpace(ch) ? size / 2 : size;
			return true;
		}
	}
}
