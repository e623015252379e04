/// <summary>
/// 禁則処理。ラベルの幅でテキストを折り返し、閉じ括弧や小さい仮名が行頭に来ないようにした改行済みテキストを作る。
/// </summary>
public static class ProhibitionProcessor
{
	/// <summary>
	/// text を label の幅で折り返す(行数では切らない)。fieldWidth は折り返しに使った幅。
	/// </summary>
	public static void LabelProcess( string text, UILabel label, out string result, out int fieldWidth )
	{
		// The label's text and line limit are saved and restored around the layout, so the label
		// only lends its width and settings and shows its old text afterwards.
		string oldText = label.text;
		int oldLineCount = label.maxLineCount;
		label.Prohibision( true );
		label.maxLineCount = 0;
		label.text = text;
		result = label.processedText;
		fieldWidth = label.lineWidth;
		label.maxLineCount = oldLineCount;
		label.text = oldText;
	}
}
