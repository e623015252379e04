/*
 * Holds one rival's row from the server's rival list as read-only values. The public constructor
 * maps the server object and adds the legend flag, battle state and user type. The protected one
 * fills the common fields, with no battle and a normal user as defaults.
 */
using ZALDENEX.Net;

/// <summary>
/// 対戦相手1人分(参加リーグのライバルリスト)
/// </summary>
public class ColosseumRivalInfo
{
	public ColosseumRivalInfo( RocColosseumRival roc )
		: this( roc.SessionIndex, roc.PlayerId, roc.PlayerName, roc.Icon, roc.Rank, roc.Average, roc.Point )
	{
		IsDeathRank	= roc.IsColosseumLegend != 0;
		State		= (ColosseumDefine.ERivalState)roc.State;
		// Any nonzero IsTemplate counts as an official template user.
		UserType	= ( roc.IsTemplate != 0 ) ? ColosseumDefine.EUserType.NPCUser : ColosseumDefine.EUserType.NormalUser;
	}

	protected ColosseumRivalInfo( int sessionIndex, int playerId, string name, int icon, int rank, int average, int point )
	{
		SessionIndex	= sessionIndex;
		PlayerID		= playerId;
		Name			= name;
		Icon			= icon;
		Rank			= rank;
		Average			= average;
		Point			= point;
		// These defaults remain when the protected constructor is called directly without the
		// server object.
		State			= ColosseumDefine.ERivalState.eNoBattle;
		UserType		= ColosseumDefine.EUserType.NormalUser;
	}

	public int SessionIndex { get; private set; }
	public int PlayerID { get; private set; }
	public string Name { get; private set; }
	/// <summary>キャラアイコンNo</summary>
	public int Icon { get; private set; }
	public int Rank { get; private set; }
	/// <summary>デッキの攻撃力平均</summary>
	public int Average { get; private set; }
	/// <summary>勝利時のボーナスポイント</summary>
	public int Point { get; private set; }
	/// <summary>コロシアムレジェンド(上位ランカー枠で表示)</summary>
	public bool IsDeathRank { get; private set; }
	public ColosseumDefine.ERivalState State { get; private set; }
	public ColosseumDefine.EUserType UserType { get; private set; }

	/// <summary>
	/// These use the plain default integer format.
	/// </summary>
	public string RankStr { get { return Rank.ToString(); } }
	public string AverageStr { get { return Average.ToString(); } }
}
