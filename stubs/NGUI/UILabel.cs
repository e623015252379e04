// Stand-in for the NGUI UI plug-in: UILabel (a text widget; keeps its text and wraps it with a fixed glyph-width model, since nothing is rendered).
using System.Text;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineWidth = 0;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mEncoding = true;
	[SerializeField] Effect mEffectStyle = Effect.None;

	bool mProhibition = false;
	bool mBaseScaleSaved = false;
	Vector3 mBaseScale = Vector3.one;

	// Characters that may not begin a line (Japanese line-breaking rules).
	const string NO_LINE_START = "、。，．,.・：；:;？！?!゛゜ヽヾゝゞ々ーｰ～）)］]｝}」』】〕〉》’”ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ";

	public UIFont font { get { return mFont; } set { mFont = value; } }

	public string text
	{
		get { return mText; }
		set { mText = (value != null) ? value : ""; }
	}

	/// <summary>
	/// Maximum line width in pixels (0: no wrapping).
	/// </summary>
	public int lineWidth { get { return mMaxLineWidth; } set { mMaxLineWidth = value; } }

	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value; } }

	/// <summary>
	/// Whether [RRGGBB] and [-] colour codes in the text are read as codes.
	/// </summary>
	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

	/// <summary>
	/// The text as it would be printed: "\n" escapes turned into line breaks, wrapped to lineWidth
	/// and cut to maxLineCount.
	/// </summary>
	public string processedText
	{
		get
		{
			string s = mText.Replace("\\n", "\n");
			if (mMaxLineWidth <= 0 && mMaxLineCount <= 0) return s;
			float scaleX = transform.localScale.x;
			float maxWidth = (mMaxLineWidth > 0 && scaleX > 0f) ? mMaxLineWidth / scaleX : float.MaxValue;
			return Wrap(s, maxWidth, mMaxLineCount, mEncoding, mProhibition);
		}
	}

	/// <summary>
	/// Turns the Japanese line-breaking rule on or off: with it on, closing marks and small kana
	/// stay at the end of the line instead of starting the next one.
	/// </summary>
	public void Prohibision (bool enable)
	{
		mProhibition = enable;
	}

	/// <summary>
	/// Sets the text and narrows the label horizontally so that one line of it fits in lineWidth.
	/// The scale it had before the first call is the full size.
	/// </summary>
	public void SetLavelWithScaling (string str)
	{
		Transform t = transform;
		if (!mBaseScaleSaved)
		{
			mBaseScale = t.localScale;
			mBaseScaleSaved = true;
		}
		text = str;
		Vector3 scale = mBaseScale;
		float width = PrintedWidth(mText.Replace("\\n", "\n"), mEncoding) * scale.x;
		if (mMaxLineWidth > 0 && width > mMaxLineWidth) scale.x = scale.x * mMaxLineWidth / width;
		t.localScale = scale;
	}

	/// <summary>
	/// Width of the printed text in pixels (its widest line).
	/// </summary>
	public float GetTextWidth (bool encoding, UIFont.SymbolStyle symbolStyle)
	{
		return PrintedWidth(processedText, encoding) * transform.localScale.x;
	}

	/// <summary>
	/// Number of lines in a printed text (0 for no text).
	/// </summary>
	public static int GetLineNum (string text)
	{
		if (string.IsNullOrEmpty(text)) return 0;
		return text.Split('\n').Length;
	}

	// Glyph model in units of the font height: half-width characters 0.5, others 1.
	static float GlyphWidth (char ch)
	{
		if (ch < 0x2E80 || (ch >= 0xFF61 && ch <= 0xFF9F)) return 0.5f;
		return 1f;
	}

	// Length of a colour code starting at index i, or 0.
	static int SymbolLength (string s, int i)
	{
		if (s[i] != '[') return 0;
		if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']') return 3;
		if (i + 7 < s.Length && s[i + 7] == ']')
		{
			for (int k = 1; k <= 6; ++k)
			{
				if (!System.Uri.IsHexDigit(s[i + k])) return 0;
			}
			return 8;
		}
		return 0;
	}

	static float PrintedWidth (string s, bool encoding)
	{
		float max = 0f;
		float w = 0f;
		for (int i = 0; i < s.Length; ++i)
		{
			int sym = encoding ? SymbolLength(s, i) : 0;
			if (sym > 0) { i += sym - 1; continue; }
			if (s[i] == '\n') { w = 0f; continue; }
			w += GlyphWidth(s[i]);
			if (w > max) max = w;
		}
		return max;
	}

	static string Wrap (string s, float maxWidth, int maxLines, bool encoding, bool prohibition)
	{
		StringBuilder sb = new StringBuilder();
		float w = 0f;
		int lines = 1;
		int lineStart = 0;
		for (int i = 0; i < s.Length; ++i)
		{
			char ch = s[i];
			int sym = encoding ? SymbolLength(s, i) : 0;
			if (sym > 0)
			{
				sb.Append(s, i, sym);
				i += sym - 1;
				continue;
			}
			if (ch == '\n')
			{
				if (maxLines > 0 && lines >= maxLines) break;
				sb.Append(ch);
				++lines;
				w = 0f;
				lineStart = sb.Length;
				continue;
			}
			float cw = GlyphWidth(ch);
			if (w > 0f && w + cw > maxWidth && !(prohibition && NO_LINE_START.IndexOf(ch) >= 0))
			{
				if (maxLines > 0 && lines >= maxLines) break;
				++lines;
				if (ch == ' ')
				{
					sb.Append('\n');
					w = 0f;
					lineStart = sb.Length;
					continue;
				}
				// A word of half-width text moves whole to the next line when the line has a space.
				int space = (cw < 1f) ? sb.ToString().LastIndexOf(' ', sb.Length - 1) : -1;
				if (space > lineStart && space < sb.Length - 1)
				{
					string tail = sb.ToString(space + 1, sb.Length - space - 1);
					sb.Length = space;
					sb.Append('\n');
					lineStart = sb.Length;
					sb.Append(tail);
					w = PrintedWidth(tail, encoding);
				}
				else
				{
					sb.Append('\n');
					lineStart = sb.Length;
					w = 0f;
				}
			}
			sb.Append(ch);
			w += cw;
		}
		return sb.ToString();
	}
}
