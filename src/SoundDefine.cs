/// <summary>
/// サウンド定義. Each enum value indexes the file-name table of the same kind, which the players
/// load from Sound/BGM, Sound/JINGLE and Sound/SE.
/// </summary>
public class SoundDefine
{
	// SE同時再生数
	public const int SE_AUDIO_SRC_MAX = 8;

	public enum BGM
	{
		MainTheme = 0,	// タイトル
		City,			// 街
		Hunt,			// ハント
		Colosseum,		// コロシアム
		Max
	}

	public enum JINGLE
	{
		SND0001 = 0,
		SND0003,
		Max
	}

	public enum SE
	{
		SND1008 = 0,
		SND1017,
		SND1021,
		SND2000,
		SND2001,
		SND2003,
		SND2004,
		SND2006,
		SND2011,
		SND2024,
		SND2030,
		SND2035,
		SND2036,
		SND2038,
		SND3008,
		SND3009,
		SND3012,
		Max
	}

	public static readonly string[] s_BGM = { "MainTheme", "City", "Hunt", "Colosseum" };

	public static readonly string[] s_JINGLE = { "SND0001", "SND0003" };

	public static readonly string[] s_SE = {
		"SND1008", "SND1017", "SND1021", "SND2000", "SND2001", "SND2003", "SND2004", "SND2006", "SND2011",
		"SND2024", "SND2030", "SND2035", "SND2036", "SND2038", "SND3008", "SND3009", "SND3012",
	};
}
