/// <summary>
/// コロシアムの定義
/// </summary>
public class ColosseumDefine
{
	// オプション・グレード表示のアニメーション
	public static readonly float OPTION_OPEN_DELAY		= 0.3f;
	public static readonly float OPTION_OPEN_DURATION	= 0.3f;
	// リーグ表示のアニメーション
	public static readonly float LEAGUE_OPEN_DELAY		= 0.0f;
	public static readonly float LEAGUE_OPEN_DURATION	= 0.3f;

	/// <summary>リーグ種別。値はリーグの名前Index(name_index)</summary>
	public enum ELeague
	{
		/// <summary>
		/// eAdvanced1 and eSenior1 take the implicit values 1 and 2.
		/// </summary>
		eBeginner = 0,	// 初心者
		eAdvanced1,		// 中級者
		eSenior1,		// 熟練者
	}

	/// <summary>開催状態(サーバーのstate)</summary>
	public enum EState
	{
		eClose = 0,		// 閉会(メンテ)
		eFirst,			// 前半
		eHalfTime,		// 中間集計
		eSecond,		// 後半
	}

	/// <summary>ライバルとの対戦状態(サーバーのstate)</summary>
	public enum ERivalState
	{
		eNoBattle = 0,
		eWin,
		eLose,
	}

	public enum EUserType
	{
		NormalUser,
		/// <summary>
		/// ColosseumRivalInfo picks NPCUser when the server's IsTemplate is nonzero.
		/// </summary>
		NPCUser,	// 公式(テンプレート)ユーザー
	}

	/// <summary>リーグ背景(タイトルバー)のスプライト名。リーグごとのアトラスに入っている</summary>
	public static string GetTexName_TitleBar( int nameIndex )
	{
		// Example: nameIndex 2 gives "coliseum_List_Lank02". The "00" format pads to two digits,
		// and a value of 100 or more prints in full.
		return "coliseum_List_Lank" + nameIndex.ToString( "00" );
	}

	/// <summary>リーグ名のスプライト名</summary>
	public static string GetTexName_TitleLeagueName( int nameIndex )
	{
		// The same padding applies here: nameIndex 0 gives "Text_Lank_00".
		return "Text_Lank_" + nameIndex.ToString( "00" );
	}
}
