/// <summary>
/// リーグパネルに表示するリーグ情報の基底(通常とチュートリアル)
/// </summary>
public abstract class ColosseumLeagueBase
{
	/// <summary>
	/// The setters are protected so that only the league and tutorial subclasses fill these values.
	/// </summary>
	public int ColosseumID { get; protected set; }
	/// <summary>リーグIndex(league_index)</summary>
	public int Index { get; protected set; }
	/// <summary>リーグ名Index(name_index)。テクスチャとルールの選択に使う</summary>
	public int NameIndex { get; protected set; }
	public int Point { get; protected set; }
	/// <summary>現在の順位。0以下はまだ開示されていない</summary>
	public int Rank { get; protected set; }
	public int PlayerCount { get; protected set; }
	/// <summary>連勝ボーナスの終了日時(JST)</summary>
	public ulong UseLeastChain { get; protected set; }
	/// <summary>参加条件</summary>
	public string CondMsg { get; protected set; }
	public string CondMsg2 { get; protected set; }

	/// <summary>コロシアム全体の参加者のうち、このリーグの参加者の割合(例 "25%")</summary>
	public string PlayerRateStr
	{
		get {
			int total = GameMng.Inst.ColosseumMng.TotalPlayerCount;
			// Integer division truncates: 7 players out of 30 gives 700/30 = 23, shown as "23%". A
			// total of zero shows "0%" instead of dividing by zero.
			int rate = ( total > 0 ) ? PlayerCount * 100 / total : 0;
			return rate.ToString() + "%";
		}
	}

	/// <summary>
	/// ColosseumMng takes the first league in its list for which IsJoin is true as the joined
	/// league.
	/// </summary>
	public abstract bool IsJoin();
	public abstract bool IsEntryEnable();
}
