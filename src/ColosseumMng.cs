/*
 * Holds the state of the running colosseum, rebuilt from server replies. UpdateFrom(RocColosseum)
 * replaces the rules, the league list (sorted by display order) and the rival list.
 * UpdateFrom(RocColosseumBattle) applies one battle's counters to a league and keeps the rival
 * deck and the battle log. Both read the rival list from the cached last reply, so they must run
 * while that reply is still the latest. Before a battle, callers hold the joined league with
 * HoldJoinLeagueInfo so the result lands there; a full update clears that hold.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// 開催中コロシアムの情報: state, leagues and the joined league's rivals, from the replies of
/// COLOSSEUM_GET / JOIN / BATTLE.
/// </summary>
public class ColosseumMng
{
	/// <summary>
	/// UpdateFrom sorts this list by DisplayIndex, and the index-based getters follow that order.
	/// </summary>
	private List<ColosseumLeagueInfo> m_LeagueList = new List<ColosseumLeagueInfo>();	// 表示順
	private List<ColosseumRivalInfo> m_RivalList = new List<ColosseumRivalInfo>();
	private ColosseumLeagueInfo m_HoldLeagueInfo;

	public int TemplateID { get; private set; }
	public ColosseumDefine.EState State { get; private set; }
	public int TotalWinCount { get; private set; }
	/// <summary>全リーグの参加者数</summary>
	public int TotalPlayerCount { get; private set; }
	/// <summary>リーグのルール(コロシアム情報取得前はnull)</summary>
	public ColosseumRuleInfo ActiveInfo { get; private set; }
	public bool isRuleActive { get { return ActiveInfo != null && ActiveInfo.LeagueNum > 0; } }
	/// <summary>次のバトルの相手(バトルシーン用)</summary>
	public ColosseumRivalInfo BattleRivalInfo { get; private set; }
	/// <summary>最後のバトルの相手デッキ</summary>
	public BattleDeckInfo RivalDeck { get; private set; }
	/// <summary>最後のバトルのログ(RocColosseumBattle.BattleLog の行)</summary>
	public object[] BattleLog { get; private set; }

	/// <summary>参加中のリーグに残り対戦数がある</summary>
	public bool InSession
	{
		get {
			ColosseumLeagueInfo info = GetJoinLeagueInfo();
			// A joined league with Least 0 counts as entered but not in session.
			return info != null && info.Least > 0;
		}
	}

	public ColosseumDefine.EState GetState()
	{
		return State;
	}

	public int GetLeagueNum()
	{
		return m_LeagueList.Count;
	}

	/// <summary>表示順のIndex。範囲外はnull</summary>
	public ColosseumLeagueInfo GetLeagueInfoByIdx( int idx )
	{
		return ( idx >= 0 && idx < m_LeagueList.Count ) ? m_LeagueList[idx] : null;
	}

	/// <summary>参加中のリーグ(未参加はnull)</summary>
	public ColosseumLeagueInfo GetJoinLeagueInfo()
	{
		// Returns the first joined league in display order, or null when there is none or before
		// any update.
		return m_LeagueList.Find( info => info.IsJoin() );
	}

	/// <summary>バトル結果を反映するリーグを保持</summary>
	public void HoldJoinLeagueInfo( ColosseumLeagueInfo info )
	{
		m_HoldLeagueInfo = info;
	}

	public void SetBattleRivalInfo( ColosseumRivalInfo info )
	{
		BattleRivalInfo = info;
	}

	public int GetJoinLeagueRivalNum()
	{
		return m_RivalList.Count;
	}

	public ColosseumRivalInfo GetJoinLeagueRivalInfoByIdx( int idx )
	{
		return ( idx >= 0 && idx < m_RivalList.Count ) ? m_RivalList[idx] : null;
	}

	/// <summary>コロシアムのカードバトルから戻ってきたところか</summary>
	public bool IsCardBattle()
	{
		return GameMng.Inst.isColosseumBattle && AppMng.Inst.PreScene == Define.EScene.eCardBattle;
	}

	/// <summary>今回のコロシアムのリーグに参加済みか</summary>
	public bool IsEntry()
	{
		return GetJoinLeagueInfo() != null;
	}

	/// <summary>参加し直すと、参加中のリーグの残り対戦が無くなる</summary>
	public bool IsEntryWarning()
	{
		return InSession;
	}

	/// <summary>デッキのカードがもう手元に無い(売却・合成・トレードなどで使われた)</summary>
	public bool IsUsedCard( CardInfo card )
	{
		// A null card counts as used, so empty deck slots are reported the same way as cards no
		// longer owned.
		return card == null || GameMng.Inst.PlayerInfo.Card.GetCardByID( card.UniqueCardID ) == null;
	}

	/// <summary>
	/// 順位の評価(Tm_colosseum_tier_text の tier_name。例 "SS")。rank 0 はリーグの順位
	/// (isFinal なら最終順位)を使う。該当なしは空文字
	/// </summary>
	public string GetJudge( ColosseumLeagueInfo info, bool isFinal, int rank = 0 )
	{
		// Example: with rank 0 and isFinal false, info.Rank is used, say 15. A reward row with
		// start_rank 11 and end_rank 20 then supplies its tier name. Rows are checked in the order
		// returned, and the first match wins.
		if( rank <= 0 )
		{
			rank = isFinal ? info.FinalRank : info.Rank;
		}
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		foreach( Tm_colosseum_reward_list reward in param.GetTmColosseumRewardList( info.ColosseumID, info.Index ) )
		{
			if( reward.start_rank <= rank && rank <= reward.end_rank )
			{
				Tm_colosseum_tier_text_list tier = param.GetTmColosseumTierTextList( reward.tier_id );
				return ( tier != null ) ? tier.tier_name : string.Empty;
			}
		}
		return string.Empty;
	}

	public void UpdateFrom( RocColosseum roc )
	{
		TemplateID		= roc.ColosseumTemplateId;
		State			= (ColosseumDefine.EState)roc.State;
		TotalWinCount	= roc.TotalWinCount;
		// The rules are rebuilt from the master for the reply's template on every update.
		ActiveInfo		= new ColosseumRuleInfo( TemplateID );

		m_LeagueList.Clear();
		m_HoldLeagueInfo	= null;
		TotalPlayerCount	= 0;
		if( roc.LeagueList != null )
		{
			foreach( RocColosseumLeague league in roc.LeagueList )
			{
				Tm_colosseum_league_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeague( TemplateID, league.LeagueIndex, false );
				m_LeagueList.Add( new ColosseumLeagueInfo( league, tm ) );
				// The sum over all leagues in the reply is the denominator of each league's
				// PlayerRateStr.
				TotalPlayerCount += league.PlayerCount;
			}
		}
		m_LeagueList.Sort( ( a, b ) => a.DisplayIndex.CompareTo( b.DisplayIndex ) );

		// The list is cleared first, so a reply without a rival list leaves it empty, because
		// UpdateRivalList then returns early.
		m_RivalList.Clear();
		UpdateRivalList();
	}

	/// <summary>対戦結果: the league held before the battle and the totals</summary>
	public void UpdateFrom( RocColosseumBattle roc )
	{
		TotalWinCount = roc.TotalWinCount;
		// If no league was held, the result falls back to the joined league.
		ColosseumLeagueInfo league = ( m_HoldLeagueInfo != null ) ? m_HoldLeagueInfo : GetJoinLeagueInfo();
		if( league != null )
		{
			league.UpdateFrom( roc );
		}
		// RivalDeck keeps the previous deck when the reply has none, but BattleLog is always
		// replaced, even with null.
		if( roc.RivalCardList != null )
		{
			RivalDeck = new BattleDeckInfo( roc.RivalCardList );
		}
		BattleLog = roc.BattleLog;
		// The result counts as a win only when it equals eWin (1); any other value, including 0,
		// counts as a loss.
		GameMng.Inst.CurrentCardBattleWin = ( roc.Result == (int)ColosseumDefine.ERivalState.eWin );
		UpdateRivalList();
	}

	/// <summary>The rival list comes in the same reply as the colosseum or battle object.</summary>
	private void UpdateRivalList()
	{
		RocColosseumRivalList list = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.Find( ServerClassCode.RocColosseumRivalList ) as RocColosseumRivalList;
		if( list == null || list.RivalList == null )
		{
			return;
		}
		// This branch runs only when the reply has a list. In the battle path, a reply without one
		// keeps the previous rivals.
		m_RivalList.Clear();
		foreach( RocColosseumRival rival in list.RivalList )
		{
			m_RivalList.Add( new ColosseumRivalInfo( rival ) );
		}
	}
}
