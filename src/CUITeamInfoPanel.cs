/*
 * One team member row. Init runs only once per object; it fills in the avatar, name, level and
 * progress toward the given quest, and wires the visit button. Visit saves the parent screen's
 * scroll position, then opens the member's info through the scene.
 */
using UnityEngine;

public class CUITeamInfoPanel : MCView
{
#region Inspector Editor

	[SerializeField]
	private PSP2CursorBase 				cursor;
	[SerializeField]
	private GameObject					infoIconAnchor;

#endregion

	
	private bool m_Init = false;
	
	private CampaignTeamMemberInfo m_Info;													// プレイヤー情報
	private CampaignQuestInfo		m_CampaignQuestInfo;
	
	private CUITeamInfo				m_UITeam;

	public void Init( CUITeamInfo UIteam, CampaignTeamMemberInfo info, CampaignQuestInfo cmpQuestInfo )
	{
		if (m_Init) return;

		m_Info = info;

		m_CampaignQuestInfo = cmpQuestInfo;
		m_UITeam = UIteam;
		
		// スプライト、ラベルの初期化
		InitInternalSprite();
		InitInternalLabel(false);
		
		UtilBtn.AttachBtnMes( 	transform.FindChild( "Button_Visit" ).gameObject, 
		                     this.gameObject, 
		                     "BtnVisit" );

		// アイコン等のロード
		CharaIconLoadApply charaIconLoad = Sprites[ "chara_face" ].gameObject.AddComponent<CharaIconLoadApply>();
		charaIconLoad.MY_CHARA = false;

		AvatarInfo avatar = AvatarInfo.GetInfoByID(m_Info.PlayerIcon);
		charaIconLoad.CHARA_NO = avatar.No;

		// These label keys contain a fullwidth underscore "＿" and must match the child object
		// names exactly.
		Labels[ "Label＿Lank" ].text = m_Info.PlayerName;
		Labels[ "Text＿PlayerLV" ].text = Localization.Localize("CAMPAIGN_QUEST_INFO_10");
		Labels[ "label＿PlayerLV" ].text = m_Info.Level.ToString();
		

		Labels[ "Text＿Tassei" ].text = Localization.Localize("CAMPAIGN_QUEST_INFO_09");
		// Progress is measured against the quest passed in from CUITeamInfo.
		Labels[ "label＿Tassei" ].text = m_Info.SetProgressNum( m_CampaignQuestInfo );

		m_Init = true;
	}
	
	// 訪問ボタン
	private void BtnVisit()
	{
		m_UITeam.SaveScrollPosition();
		GameMng.Inst.ThisScene<SceneCampaign>().SetTeamPlayerInfo( m_Info );
	}
	
}
