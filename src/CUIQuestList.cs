/*
 * Builds the campaign quest list screen from a prefab. Open instantiates it under a parent, Init
 * wires the buttons, log, quest counter and completion display, and SetMode chooses between the
 * new-quest list and the finished-quest list. SetMode rebuilds the grid of quest panels through
 * ListPanelClearner, which runs the rebuild callback once the old panels are cleared. It also
 * switches the buttons, log, counter and list watcher to match the mode. Button handlers forward
 * to SceneCampaign. The first time a completed campaign is seen, the congratulations effect plays,
 * its end shows the Complete badge, and a read flag is sent to the server.
 */
using UnityEngine;
using System.Collections;

public class CUIQuestList : CUIBase
{
	public enum EMode
	{
		eNew,
		eFinish,
	}
	
	private SceneCampaign			m_Scene;							// シーン
	private EMode	 				m_Mode;
	
	private GameObject				m_ListBase;
	private GameObject				m_ListBaseGrid;
	private UIGrid					m_ListBaseGridUI;
	private ArrayList				m_ListPanel;						// パネルリスト
	
	private UIButtonMessage			m_BtnQuestList;
	private UIButtonMessage			m_BtnQuestListNew;
	
	private CUIQuestListLog			m_Log;								// ログ

	private ListWatcher 			m_Watcher;

	private UILabel m_LavelQuestNumNewNow;
	private UILabel m_LavelQuestNumNewTotal;

	private CUIQuestListComplete	m_Complete;							// コンプリート表示
	private CUICongratulations		m_Congratulations;					// コンプリート演出

	/// <summary>
	/// NGUI clip rectangles as centre x, centre y, width and height; new-quest mode uses the
	/// shorter area (212 high against 424).
	/// </summary>
	private static readonly Vector4 CLIPPING_AREA_NEW = new Vector4(  0f,  49.6f,  830f, 212f);
	private static readonly Vector4 CLIPPING_AREA_FINISH = new Vector4(  0f,  -56f,  790f, 424f);

	public static CUIQuestList Open( GameObject parent, EMode mode )
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Campaign/New/UI/Campaign_Newest_Quest_List")) as GameObject;
		ParentChild.MakeParentChild(parent, obj);
		CUIQuestList ui = obj.GetComponent<CUIQuestList>();
		ui.Init ();
		ui.SetMode (mode);
		return ui;
	}

	/// <summary>
	/// With DoCreate false the existing panels stay, and only the buttons, log, counter and watcher
	/// follow the new mode.
	/// </summary>
	public void SetMode( EMode mode, bool DoCreate = true )
	{
		m_Mode = mode;
		if( DoCreate ) CreateList();
		UpdateBtn();
		UpdateLog();
		UpdateQuestNum();

		if( m_Mode == EMode.eFinish )
			m_Watcher.Hide();		// フィニッシュは表示しない
		else
			m_Watcher.Visible();
	}
	
	/// <summary>
	/// List position captured in Init and restored on every rebuild, so the scroll offset of the
	/// previous list does not carry into the new one.
	/// </summary>
	private Vector3 m_ListBasePos = Vector3.zero;

	private void Init()
	{
		// Sceneの取り出し
		m_Scene = GameMng.Inst.ThisScene<SceneCampaign>();

		InitBtn();
		
		m_ListBase 			= transform.FindChild ("new_list_root/Quest_List").gameObject;
		m_ListBaseGrid 		= m_ListBase.transform.FindChild ("Grid").gameObject;
		m_ListBaseGridUI	= m_ListBaseGrid.GetComponent<UIGrid> ();
		
		m_ListPanel = new ArrayList ();

		m_Watcher = transform.GetComponentInChildren<ListWatcher>();
		m_Watcher.m_WidgetSyncWatcher = true;

		m_ListBasePos = m_ListBase.transform.localPosition;

		InitLog ();

		// Added once here because CreateList looks it up with GetComponent on every rebuild.
		gameObject.AddComponent<ListPanelClearner>();

		InitQuestNum();

		InitComplete();
	}

	// 全クエスト達成ならコンプリート表示. 初めて見た時は演出を出して既読を送る
	private void InitComplete()
	{
		PlayerCampaignInfo campaign = GameMng.Inst.PlayerInfo.Campaign;
		m_Complete = transform.FindChild( "Complete" ).GetComponent<CUIQuestListComplete>();
		// The badge shows at once only when the campaign is complete and already seen; otherwise
		// it stays hidden until the effect ends.
		m_Complete.Init( campaign.IsComplete && campaign.IsCompleteRead );
		m_Congratulations = transform.FindChild( "Congratulations" ).GetComponent<CUICongratulations>();
		m_Congratulations.Init();
		if( !campaign.IsComplete || campaign.IsCompleteRead )
			return;
		// For example, on the first visit after completion (IsComplete true, IsCompleteRead false)
		// the effect plays and the badge appears when it ends. The read request means a later
		// visit goes straight to Init(true) with no effect.
		m_Congratulations.Play( () => m_Complete.Play() );
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignSetCompleteRead( null );
	}
	
	private void InitBtn()
	{
		UtilBtn.AttachBtnMes( transform.FindChild( "Button_CampaignDetails" ).gameObject, this.gameObject, "BtnCampaignDetails" );

		GameObject teamInfo = transform.FindChild( "Button_TeamInfor" ).gameObject;
		GameObject teamInfoOff = transform.FindChild( "Button_TeamInfor_Off" ).gameObject;
		// In single play the team button is hidden and its "Off" version shows. In team play it gets a
		// handler and its "Off" version is hidden.
		if( GameMng.Inst.PlayerInfo.Campaign.IsSingle )
		{
			teamInfo.SetActive( false );
		}
		else
		{
			UtilBtn.AttachBtnMes( teamInfo, this.gameObject, "BtnTeamInfo" );
			teamInfoOff.SetActive( false );
		}

		// Button_QuestList sends BtnQuestClose and Button_NewestQuest sends BtnQuestList;
		// UpdateBtn shows only one of the two per mode.
		m_BtnQuestList = UtilBtn.AttachBtnMes( transform.FindChild( "Button_QuestList" ).gameObject, this.gameObject, "BtnQuestClose" );
		m_BtnQuestListNew = UtilBtn.AttachBtnMes( transform.FindChild( "Button_NewestQuest" ).gameObject, this.gameObject, "BtnQuestList" );
	}

	private void InitLog()
	{
		m_Log = transform.FindChild ("Log").gameObject.AddComponent<CUIQuestListLog>();
		m_Log.Init ();
	}
	
	// リスト作成
	private void CreateList()
	{
		// 回収
		m_ListPanel.Clear ();
		System.GC.Collect (2);

		// The rebuild runs in the callback after the old panels are cleared; m_ListPanel was
		// emptied above, so it holds only the new panels.
		gameObject.GetComponent<ListPanelClearner>().ListClean(m_ListBaseGridUI, ()=>{
			m_ListBase.transform.localPosition = m_ListBasePos;

			// クエストはここから取り出す
			CampaignQuestInfo[] 	sampleData
								=	GameMng.Inst.PlayerInfo.Campaign.GetQuestList ( m_Mode == EMode.eNew ? false : true );
			
			// Making the line as long as the item count keeps every panel on a single line of the
			// grid.
			m_ListBaseGridUI.maxPerLine = sampleData.Length;
			foreach (CampaignQuestInfo q in sampleData) 
				Add (q);

			UpdateClippingArea();

			
			// This equals sampleData.Length, since Add appends exactly one panel per quest.
			m_ListBaseGridUI.maxPerLine = m_ListPanel.Count;
			// A sorted Reposition orders children by name, which CUIQuestListPanel sets from quest
			// state and ID.
			m_ListBaseGridUI.sorted 	= true;
			m_ListBaseGridUI.Reposition ();
			
			// 両端をきりの良いところまで補正する
			m_ListBaseGridUI.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
			
			UIPanel	panel	= m_ListBase.GetComponent<UIPanel>();
			Vector4	clip	= panel.clipRange;
			
		
			
			// Keeps the y, width and height set by UpdateClippingArea and zeroes only the x
			// centre.
			panel.clipRange	=	new Vector4( 0f, clip.y, clip.z, clip.w );
			
			// Runs after layout so every new panel refreshes its status sprites.
			UpdateList();
		});
	}
	
	// リスト更新. コンプリート状態などを更新する
	private void UpdateList()
	{
		System.GC.Collect (1);
		foreach( GameObject obj in m_ListPanel )
			obj.GetComponent<CUIQuestListPanel>().UpdateState();
	}

	private void UpdateClippingArea()
	{
		// This is the same object as m_ListBase.
		UIPanel panel = transform.FindChild( "new_list_root/Quest_List" ).gameObject.GetComponent<UIPanel>();
		
		if( m_Mode == EMode.eNew )
			panel.clipRange = CLIPPING_AREA_NEW;
		else
			panel.clipRange = CLIPPING_AREA_FINISH;
	}
	
	private void Add( CampaignQuestInfo questInfo )
	{
		GameObject obj = GameObject.Instantiate( GetBasePanelObj() ) as GameObject;
		ParentChild.MakeParentChild( m_ListBaseGrid, obj );
		CUIQuestListPanel comp = obj.AddComponent<CUIQuestListPanel>();
		comp.Init( questInfo );
		m_ListPanel.Add( obj );
	}

	/// <summary>
	/// Finish mode uses the scene's team panel prefab; new mode loads the newest-quest panel prefab
	/// on each call.
	/// </summary>
	private GameObject GetBasePanelObj()
	{
		if (m_Mode == EMode.eFinish) {
			return m_Scene.QUEST_LIST_PANEL_TEAM;
		}
		
		return MCSceneAssets.Load (PrefabRoot.Campaign + "New/List/Campaign_Quest_List_Panel_Team_Newest") as GameObject;
	}
	
	private void UpdateBtn()
	{
		switch (m_Mode)
		{
		case EMode.eNew:
			m_BtnQuestList.gameObject.SetActive( true );
			m_BtnQuestListNew.gameObject.SetActive( false );
			break;
		case EMode.eFinish:
			m_BtnQuestList.gameObject.SetActive( false );
			m_BtnQuestListNew.gameObject.SetActive( true );
			break;
		}
	}
	
	private void UpdateLog()
	{
		switch (m_Mode)
		{
		case EMode.eNew:
			m_Log.Open();
			break;
		case EMode.eFinish:
			m_Log.Close();
			break;
		}
	}

	private void InitQuestNum()
	{
		m_LavelQuestNumNewNow = transform.Find ("QuestNumNew/Label_QuestNumNow").GetComponent<UILabel>();
		m_LavelQuestNumNewTotal = transform.Find ("QuestNumNew/Label_QuestNumTotal").GetComponent<UILabel>();
		UpdateQuestNum ();
	}

	/// <summary>
	/// Counts quests in eClear or eComplete state against the active campaign's total; for example,
	/// 3 cleared, 1 complete and 2 running shows "4".
	/// </summary>
	private void UpdateQuestNum()
	{
		int val = 0;
		CampaignQuestInfo[] 	sampleData	=	GameMng.Inst.PlayerInfo.Campaign.GetQuestList ();
		foreach( CampaignQuestInfo q in sampleData ) 
			if (q.QuestState == QuestDefine.EState.eClear || q.QuestState == QuestDefine.EState.eComplete  )
				val++;

		m_LavelQuestNumNewNow.text = val.ToString();
		m_LavelQuestNumNewTotal.text = GameMng.Inst.PlayerInfo.Campaign.GetQuestNumInActiveCampaign().ToString();

		// The counter group is visible only in new-quest mode.
		if( m_Mode  == EMode.eNew )
			m_LavelQuestNumNewNow.transform.parent.gameObject.SetActive(true);
		else
			m_LavelQuestNumNewNow.transform.parent.gameObject.SetActive(false);
	}

	// ボタン処理
	private void BtnQuestList()
	{
		m_Scene.SetQuestList ();
	}
	
	private void BtnQuestClose()
	{
		m_Scene.SetQuestClose ();
	}
	
	private void BtnTeamInfo()
	{
		m_Scene.SetTeamInfo();
	}
	
	private void BtnCampaignDetails()
	{
		m_Scene.SetCampaignInfo ();
	}
	
}
