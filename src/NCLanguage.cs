/// <summary>
/// PSV側の定義に値を合わせる
/// 日本語か英語か
/// </summary>
public enum NCLanguage
{
	/// <summary>
	/// Values match the other platform's definition and must stay equal to it.
	/// </summary>
	Japanese = 0,
	English  = 1,
}
