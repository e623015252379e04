/*
 * Builds one league's display data from the player's server standing and the league's rule row.
 * When the rule row is missing, name and order fall back to the league index and no level limit
 * applies. The constructor also picks the condition text and looks up the qualification text by
 * colosseum and league index. After a battle, UpdateFrom refreshes only the win, loss, remaining
 * and chain counters. Points and ranks keep the values set in the constructor.
 */
using ZALDENEX.Net;

/// <summary>
/// 開催中コロシアムのリーグ1つ分: the player's standing from the server (RocColosseumLeague) and
/// the league's rule row (Tm_colosseum_league).
/// </summary>
public class ColosseumLeagueInfo : ColosseumLeagueBase
{
	private int m_State;		// 0以外:参加中
	private int m_LevelMin;		// 参加できるプレイヤーレベル(0:制限なし)
	private int m_LevelMax;

	public ColosseumLeagueInfo( RocColosseumLeague roc, Tm_colosseum_league_list tm )
	{
		ColosseumID		= roc.ColosseumTemplateId;
		Index			= roc.LeagueIndex;
		NameIndex		= ( tm != null ) ? tm.name_index : roc.LeagueIndex;
		DisplayIndex	= ( tm != null ) ? tm.sort_index : roc.LeagueIndex;
		m_LevelMin		= ( tm != null ) ? tm.player_level_start : 0;
		m_LevelMax		= ( tm != null ) ? tm.player_level_end : 0;
		m_State			= roc.State;
		Point			= roc.Point;
		FinalRank		= roc.Rank;
		// The final rank is used once it is set. Before that, for example with Rank 0 and
		// InterimRank 12, Rank shows 12.
		Rank			= ( roc.Rank > 0 ) ? roc.Rank : roc.InterimRank;
		PlayerCount		= roc.PlayerCount;
		Win				= roc.Win;
		Lose			= roc.Lose;
		Least			= roc.Least;
		EventChain		= roc.EventChain;
		UseLeastChain	= roc.LeastChain;

		// If either bound is set, the level text is shown with both numbers, even when one of them
		// is 0.
		if( m_LevelMin > 0 || m_LevelMax > 0 )
		{
			CondMsg = Localization.Localize( "COLOSSEUM_LEAGUE_CONDITION_LV", m_LevelMin, m_LevelMax );
		}
		else
		{
			CondMsg = Localization.Localize( "COLOSSEUM_LEAGUE_CONDITION_NONE" );
		}
		Tm_colosseum_league_text tmText = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_colosseum_league_text>();
		Tm_colosseum_league_text_list text = ( tmText == null ) ? null : System.Array.Find( tmText.items, i => i.colosseum_template_id == ColosseumID && i.league_index == Index );
		CondMsg2 = ( text != null ) ? text.qualification : string.Empty;
	}

	/// <summary>表示順(sort_index)</summary>
	public int DisplayIndex { get; private set; }
	/// <summary>最終順位(0:未確定)</summary>
	public int FinalRank { get; private set; }
	public int Win { get; private set; }
	public int Lose { get; private set; }
	/// <summary>残り対戦数</summary>
	public int Least { get; private set; }
	public int EventChain { get; private set; }

	public override bool IsJoin()
	{
		return m_State != 0;
	}

	/// <summary>プレイヤーレベルが参加条件を満たすか</summary>
	public override bool IsEntryEnable()
	{
		int level = GameMng.Inst.PlayerInfo.Level;
		// Example: with min 10, max 0 and level 25 the result is true. With min 10, max 20 and
		// level 25 it is false.
		if( m_LevelMin > 0 && level < m_LevelMin )
		{
			return false;
		}
		return m_LevelMax <= 0 || level <= m_LevelMax;
	}

	/// <summary>対戦結果を反映</summary>
	public void UpdateFrom( RocColosseumBattle roc )
	{
		Win				= roc.Win;
		Lose			= roc.Lose;
		Least			= roc.Least;
		EventChain		= roc.EventChain;
		UseLeastChain	= roc.LeastChain;
	}
}
