/*
 * Adapts a server campaign quest record to QuestInfo. Set stores the record and looks up its
 * master row, and UpdateFrom repeats this only for the same quest ID. Master-based properties fall
 * back to defaults when the row is missing. Time checks compare the server clock with the record's
 * start and end on every read, so results change as time passes without any update.
 */
using ZALDENEX.Net;

/// <summary>
/// キャンペーンのクエスト1件。期間(開始～終了日時)はサーバー時刻で判定する。
/// </summary>
public class CampaignQuestInfo : QuestInfo
{
	private RocCampaignQuest m_Roc;
	/// <summary>
	/// May be null when the quest ID is not in the master; Type, CampaignID and Norma check for
	/// that.
	/// </summary>
	private Tm_campaign_quest_list m_Tm;

	public CampaignQuestInfo( RocCampaignQuest roc )
	{
		Set( roc );
	}

	public override int ID { get { return m_Roc.CampaignQuestId; } }
	public override bool IsCampaign { get { return true; } }
	/// <summary>
	/// Without a master row the quest counts as a hunt, which also steers GetCount to the hunt
	/// counters.
	/// </summary>
	public override QuestDefine.EType Type { get { return m_Tm != null ? (QuestDefine.EType)m_Tm.type : QuestDefine.EType.eHunt; } }
	public override string Title { get { return LocalizeName.CampaignQuestTitle( ID ); } }

	public override int Mission_MoveHP
	{
		get
		{
			Tm_campaign_mission_list mission = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionList( ID );
			return mission != null ? mission.move_hp : 0;
		}
	}

	/// <summary>
	/// キャンペーンの状態を通常クエストの状態に置き換えたもの。期間を過ぎた未達成のものは時間切れ。
	/// </summary>
	public override QuestDefine.EState QuestState
	{
		get
		{
			// Open and started quests become timer-over once IsClose holds. Clear and archive map
			// directly, with no time check.
			switch( CampaignQuestState )
			{
			case CampaignDefine.EQuestState.eOpen:		return IsClose() ? QuestDefine.EState.eTimerOver : QuestDefine.EState.eOccur;
			case CampaignDefine.EQuestState.eStart:		return IsClose() ? QuestDefine.EState.eTimerOver : QuestDefine.EState.eExec;
			case CampaignDefine.EQuestState.eClear:		return QuestDefine.EState.eClear;
			case CampaignDefine.EQuestState.eArchive:	return QuestDefine.EState.eComplete;
			}
			// Any server state outside the four known values falls through to idle.
			return QuestDefine.EState.eIdle;
		}
	}

	public CampaignDefine.EQuestState CampaignQuestState { get { return (CampaignDefine.EQuestState)m_Roc.State; } }

	public int CampaignID { get { return m_Tm != null ? m_Tm.campaign_template_id : 0; } }

	/// <summary>参加人数</summary>
	public int StartCount { get { return m_Roc.StartCount; } }

	/// <summary>チームで達成するクエストか(チームキャンペーンのクエスト)</summary>
	public bool isTeamQuest
	{
		get
		{
			Tm_campaign_list campaign = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignList( CampaignID );
			return campaign != null && (CampaignDefine.EType)campaign.type != CampaignDefine.EType.eSingle;
		}
	}

	/// <summary>期間内で、受注可能か受注中か</summary>
	public bool isActive
	{
		get
		{
			// A quest before its start or past its end is inactive whatever its state.
			if( IsClose() || ZALDENEXNetManager.SharedInstance.ServerTime < m_Roc.StartDatetime )
			{
				return false;
			}
			return CampaignQuestState == CampaignDefine.EQuestState.eOpen || CampaignQuestState == CampaignDefine.EQuestState.eStart;
		}
	}

	/// <summary>終了日時を過ぎたか、報酬を受け取り済みか</summary>
	public bool IsClose()
	{
		// The end test is strict, so at exactly EndDatetime the quest is still open.
		return CampaignQuestState == CampaignDefine.EQuestState.eArchive
			|| ZALDENEXNetManager.SharedInstance.ServerTime > m_Roc.EndDatetime;
	}

	/// <summary>達成目標数(マスターの number)</summary>
	public int Norma { get { return m_Tm != null ? m_Tm.number : 0; } }

	/// <summary>
	/// 達成数。クエストの条件のカウンタだけが増えるので、種別(ハント/ミッション)のカウンタの和をとる。
	/// isTotal ならチーム合計、そうでなければ自分の分。
	/// </summary>
	public int GetCount( bool isTotal )
	{
		RocCampaignQuest r = m_Roc;
		// Only the mission type uses the mission counters; every other type sums the eight hunt
		// counters.
		if( Type == QuestDefine.EType.eMission )
		{
			return isTotal ? r.MissionEventCountTotal + r.MissionEnemyCountTotal : r.MissionEventCount + r.MissionEnemyCount;
		}
		if( isTotal )
		{
			return r.HuntZombieCountTotal + r.HuntGimmickCountTotal + r.HuntSilhouette0CountTotal + r.HuntSilhouette1CountTotal
				+ r.HuntSilhouette2CountTotal + r.HuntCardCountTotal + r.HuntRarityCountTotal + r.HuntAttributeCountTotal;
		}
		return r.HuntZombieCount + r.HuntGimmickCount + r.HuntSilhouette0Count + r.HuntSilhouette1Count
			+ r.HuntSilhouette2Count + r.HuntCardCount + r.HuntRarityCount + r.HuntAttributeCount;
	}

	/// <summary>個人クエストの報酬(ランクAの枠)</summary>
	public QuestRewardInfo GetCampaignReward( int index )
	{
		return GetCampaignReward( CampaignDefine.ERank.eA, index );
	}

	/// <summary>
	/// ランク rank の index 番目の報酬(チーム報酬マスターの並び順)。無ければ無効な報酬。
	/// </summary>
	public QuestRewardInfo GetCampaignReward( CampaignDefine.ERank rank, int index )
	{
		// Filters the whole team reward table on each call, keeping master order. For example,
		// three rank-A rows for this quest become indices 0 to 2.
		Tm_campaign_quest_team_reward_list[] rewards = System.Array.FindAll(
			ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_campaign_quest_team_reward>().items,
			i => { return i.campaign_quest_id == ID && i.rank == (int)rank; } );
		// An out-of-range index gives a QuestRewardInfo from the parameterless constructor, not
		// null.
		if( index < 0 || index >= rewards.Length )
		{
			return new QuestRewardInfo();
		}
		return new QuestRewardInfo( rewards[index].type, rewards[index].template_id, rewards[index].value );
	}

	/// <summary>
	/// 同じクエストの情報なら取り込んで true。
	/// </summary>
	public bool UpdateFrom( RocCampaignQuest roc )
	{
		if( roc.CampaignQuestId != ID )
		{
			return false;
		}
		Set( roc );
		return true;
	}

	private void Set( RocCampaignQuest roc )
	{
		m_Roc = roc;
		// Refetched on every Set, so m_Tm always matches the quest ID of the stored record.
		m_Tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestList( roc.CampaignQuestId, false );
	}
}
