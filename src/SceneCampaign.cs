/*
 * Campaign screen. Start attaches the info bar, then chains three requests: the campaign, its
 * quest list and the activity log. It ends by opening the new-quest list through CUIMng. If the
 * first request fails, or the player is not in a started campaign, it heads home instead. The
 * public Set methods are page entry points that hand a page to CUIMng. SetQuestInfo records the
 * chosen quest in m_SelectQuest so that SetTeamInfo can later fetch that quest's team.
 */
using UnityEngine;

/// <summary>
/// キャンペーン(チームイベント)画面。開くとキャンペーン・クエスト・チームログを取り直してクエストリストを出す。
/// ページの切り替えは CUIMng が行う。
/// </summary>
public class SceneCampaign : SceneBase
{
	[SerializeField] private GameObject	m_QuestListPanelTeam;	// 終了クエストのパネル
	[SerializeField] private GameObject	m_TeamListPanel;		// チームメンバーのパネル
	[SerializeField] private GameObject	m_LogPanel;				// ログ1行(折り返し計算のテンプレートも兼ねる)
	[SerializeField] private CUIMng		m_CUIMng;

	private CampaignQuestInfo	m_SelectQuest;		// 最後に選んだクエスト

	public GameObject QUEST_LIST_PANEL_TEAM	{ get { return m_QuestListPanelTeam; } }
	public GameObject TEAM_LIST_PANEL		{ get { return m_TeamListPanel; } }
	public GameObject LOG_PANEL				{ get { return m_LogPanel; } }

	void Start()
	{
		UIInfobar infobar = UIInfobar.Attach( INFO_BAR, UIBase );
		infobar.Init( true );
		infobar.SetBntFunction( gameObject, "BtnReturn" );
		// The reference is taken once before the request is sent; the callback reads its state
		// only after the request has returned.
		PlayerCampaignInfo campaign = GameMng.Inst.PlayerInfo.Campaign;
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( true, ( success ) => {
			if( !success || !campaign.IsExist || campaign.PlayerState != CampaignDefine.EPlayerState.eStart )
			{
				// 開催中のキャンペーンが無いか参加していなければホームへ戻る
				StartCoroutine( GoHome() );
				return;
			}
			// success2 and success3 are not checked, so the quest list opens even if the
			// quest-list or log request fails.
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetQuestList( ( success2 ) => {
				campaign.Activity.RequestLog( ( success3 ) => {
					SetQuestList();
				} );
			} );
		} );
	}

	// この画面への切り替えがまだ終わっていなければ(切り替え中は受け付けられない)次のフレームで頼み直す
	private System.Collections.IEnumerator GoHome()
	{
		// Starting true makes the loop run at least once.
		bool refused = true;
		while( refused )
		{
			refused = false;
			// refused is cleared first and only set again by the callback, as !changed. If the
			// callback has not run by the next frame, refused stays false and the loop ends.
			AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, ( changed ) => { refused = !changed; } );
			yield return null;
		}
	}

	// 戻るでホームへ
	private void BtnReturn()
	{
		StartCoroutine( GoHome() );
	}

	// 最新クエストのリスト
	public void SetQuestList()
	{
		m_CUIMng.OpenQuestList( CUIQuestList.EMode.eNew );
	}

	// 終了したクエストのリスト
	public void SetQuestClose()
	{
		m_CUIMng.OpenQuestList( CUIQuestList.EMode.eFinish );
	}

	// 選んだクエスト(無ければ受注中、それも無ければ先頭)でのチームメンバーの達成状況. メンバーを取り寄せてから出す
	public void SetTeamInfo()
	{
		CampaignQuestInfo quest = m_SelectQuest;
		if( quest == null )
		{
			CampaignQuestInfo[] active = GameMng.Inst.PlayerInfo.Campaign.GetActiveQuestList();
			CampaignQuestInfo[] all = GameMng.Inst.PlayerInfo.Campaign.GetQuestList();
			// Fallback order is the first active quest, else the first of the full list, else
			// null. For example, with no active quests and three listed ones, all[0] is used.
			quest = active.Length > 0 ? active[0] : ( all.Length > 0 ? all[0] : null );
		}
		if( quest == null )
		{
			// With no quest at all, the team page opens with null and no request is sent.
			m_CUIMng.OpenTeamInfo( null );
			return;
		}
		// success is ignored, so the page opens once the team request returns, whatever the
		// outcome.
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetTeam( quest.ID, ( success ) => {
			m_CUIMng.OpenTeamInfo( quest );
		} );
	}

	// キャンペーンの詳細(Webページ)
	public void SetCampaignInfo()
	{
		UIWebView.Open( WebViewDefine.URL.Campaign_Info, new UIWebView.UrlValue( GameMng.Inst.PlayerInfo.Campaign.TemplateID ) );
	}

	public void SetQuestInfo( CampaignQuestInfo quest )
	{
		// Remembering the quest here is what lets SetTeamInfo show this quest's team instead of
		// the fallback.
		m_SelectQuest = quest;
		m_CUIMng.OpenQuestInfo( quest );
	}

	// チームメンバーを訪問: 詳細を取り寄せて名前とレベルを出す
	public void SetTeamPlayerInfo( CampaignTeamMemberInfo member )
	{
		GameMng.Inst.FriendMng.RequestFriendStatus( member, ( success ) => {
			ZALDENEX.Net.RocPlayerStatus status = GameMng.Inst.PlayerInfo.Friend.FriendStatus;
			// If the status request fails or leaves no status, nothing is shown.
			if( !success || status == null )
			{
				return;
			}
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( member.PlayerName + "\n" + Localization.Localize( "CAMPAIGN_QUEST_INFO_10" ) + " " + status.Level, false );
			dialog.DidOk += () => { dialog.Dispose(); };
		} );
	}
}
