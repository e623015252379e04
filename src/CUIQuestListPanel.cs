/*
 * One quest row in the list. Init stores the quest, makes a click open that quest's details
 * through the scene, fills in the title, start count and progress text, starts the icon load, and
 * names the object for the parent's sorted grid. UpdateState can run again later to switch the
 * status sprite.
 */
using UnityEngine;

public class CUIQuestListPanel : MCView
{
	private SceneCampaign m_Scene;
	private CampaignQuestInfo		m_QuestInfo;
	
	
	public void Init( CampaignQuestInfo questInfo )
	{
		m_Scene		= GameMng.Inst.ThisScene<SceneCampaign>();
		
		// 情報取り出し
		m_QuestInfo	= questInfo;


		// ボタンの設定
		UtilBtn.AttachBtnMes( gameObject, gameObject, "Btn" );

		// ラベル、スプライトの初期化
		InitInternalLabel (false);
		InitInternalSprite ();

		// テキスト系
		Labels[ "Label_Lank" ].text	= m_QuestInfo.Title;
		Labels[ "label_Sanka" ].text = m_QuestInfo.StartCount.ToString();

		CUIQuestProgressText progText = new CUIQuestProgressText(m_QuestInfo);
		// Progress text is worded differently for single and team play.
		Labels[ "label_Tassei" ].text = progText.GetProgress( GameMng.Inst.PlayerInfo.Campaign.IsSingle );

		// 状態更新
		UpdateState();

		// アイコン等のロード
		CharaIconLoadApply charaIconLoad = Sprites[ "QuestList_Icon_Dummy" ].gameObject.AddComponent<CharaIconLoadApply>();
		charaIconLoad.MY_CHARA = false;
		charaIconLoad.QUEST_ICON = true;
		// Hunt quests load the hunt variant of the quest icon.
		charaIconLoad.QUEST_HUNT = m_QuestInfo.Type == QuestDefine.EType.eHunt;
		charaIconLoad.forcedUpdate();
		
		// オブジェクト名付け
		SetObjName ( m_QuestInfo );
	}

	// 状態更新
	public void UpdateState()
	{
		// Exactly one status sprite shows: New for eOccur, Have for eExec, Tassei for eClear,
		// Close for complete, failed or timed out; any other state hides all four.
		switch( m_QuestInfo.QuestState )
		{
		case QuestDefine.EState.eOccur:
			Sprites[ "Order_New"    ].enabled = true;
			Sprites[ "Order_Have"   ].enabled = false;
			Sprites[ "Order_Close"  ].enabled = false;
			Sprites[ "Order_Tassei" ].enabled = false;
			break;
		case QuestDefine.EState.eExec:
			Sprites[ "Order_New"    ].enabled = false;
			Sprites[ "Order_Have"   ].enabled = true;
			Sprites[ "Order_Close"  ].enabled = false;
			Sprites[ "Order_Tassei" ].enabled = false;
			break;
		case QuestDefine.EState.eClear:
			Sprites[ "Order_New"    ].enabled = false;
			Sprites[ "Order_Have"   ].enabled = false;
			Sprites[ "Order_Close"  ].enabled = false;
			Sprites[ "Order_Tassei" ].enabled = true;
			break;
       case QuestDefine.EState.eComplete:
		case QuestDefine.EState.eFailed:
		case QuestDefine.EState.eTimerOver:
			Sprites[ "Order_New"    ].enabled = false;
			Sprites[ "Order_Have"   ].enabled = false;
			Sprites[ "Order_Close"  ].enabled = true;
			Sprites[ "Order_Tassei" ].enabled = false;
			break;
		default:
			Sprites[ "Order_New"    ].enabled = false;
			Sprites[ "Order_Have"   ].enabled = false;
			Sprites[ "Order_Close"  ].enabled = false;
			Sprites[ "Order_Tassei" ].enabled = false;
			break;
		}
	}
	
	private void SetObjName( CampaignQuestInfo questInfo )
	{
		// The ID becomes 8 lowercase hex digits, and a prefix groups rows by campaign quest state
		// when the grid sorts by name; for example, a started quest 255 becomes "exec_No000000ff".
		string tmp = "No" + questInfo.ID.ToString("x8");
		switch( questInfo.CampaignQuestState )
		{
		case CampaignDefine.EQuestState.eOpen:
			tmp = "uncheck_" + tmp;
			break;
		case CampaignDefine.EQuestState.eStart:
			tmp = "exec_" + tmp;
			break;
		case CampaignDefine.EQuestState.eClear:
		case CampaignDefine.EQuestState.eArchive:
			tmp = "_" + tmp;
			break;
		default:
			tmp = "zzz_" + tmp;
			break;
		}
		
		name = tmp;
	}
	
	private void Btn()
	{
		m_Scene.SetQuestInfo( m_QuestInfo );
	}
	
}
