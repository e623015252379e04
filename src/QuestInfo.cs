/*
 * Combines a quest's server progress (RocQuest) with its master row. UpdateFrom looks the master
 * row up by template id each time the progress is replaced. Members are virtual so a subclass can
 * supply them from other data, and the protected constructor leaves both fields null for that use.
 */
using ZALDENEX.Net;

/// <summary>
/// クエスト1件(サーバーの進行状態とクエストマスター)。キャンペーンのクエストは CampaignQuestInfo。
/// </summary>
public class QuestInfo
{
	private RocQuest m_Roc;
	private Tm_quest_list m_Tm;

	protected QuestInfo()
	{
	}

	public QuestInfo( RocQuest roc )
	{
		UpdateFrom( roc );
	}

	public virtual int ID { get { return m_Roc.QuestTemplateId; } }
	public virtual bool IsCampaign { get { return false; } }
	/// <summary>
	/// Without a master row the type falls back to eHunt.
	/// </summary>
	public virtual QuestDefine.EType Type { get { return m_Tm != null ? (QuestDefine.EType)m_Tm.type : QuestDefine.EType.eHunt; } }
	public virtual QuestDefine.EState QuestState { get { return (QuestDefine.EState)m_Roc.State; } }

	public virtual string Title
	{
		get
		{
			Tm_quest_text_list text = ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestTextList( ID, false );
			return text != null ? text.title : string.Empty;
		}
	}

	/// <summary>ミッション1歩ごとに減るHP</summary>
	public virtual int Mission_MoveHP
	{
		get
		{
			// Returns 0 when either the master row or its mission row is missing.
			Tm_mission_list mission = m_Tm != null ? ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList( m_Tm.seanario_id ) : null;
			return mission != null ? mission.move_hp : 0;
		}
	}

	/// <summary>ミッションのシナリオID(マスターの seanario_id)</summary>
	public int MissionScenarioID { get { return m_Tm != null ? m_Tm.seanario_id : 0; } }

	/// <summary>時間切れか</summary>
	public bool isTimeOver { get { return QuestState == QuestDefine.EState.eTimerOver; } }

	/// <summary>クリア済みのクエストに再挑戦しているか</summary>
	public bool isReplay { get { return m_Roc != null && m_Roc.ClearCount > 0; } }

	/// <summary>再挑戦時にミッション1歩ごとに減るHP</summary>
	public int Mission_Retry_MoveHP
	{
		get
		{
			// Looks the mission up through MissionScenarioID, which is 0 when there is no master
			// row.
			Tm_mission_list mission = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList( MissionScenarioID );
			return mission != null ? mission.move_retry_hp : 0;
		}
	}

	public void UpdateFrom( RocQuest roc )
	{
		m_Roc = roc;
		m_Tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestList( roc.QuestTemplateId, false );
	}
}
