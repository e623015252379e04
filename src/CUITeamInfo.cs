/*
 * Team members screen. Open instantiates the prefab under the CUIMng, and Init shows the term and
 * builds one panel per team member in a sorted grid. The scroll position is kept on CUIMng across
 * openings: an opening with no position above 0 records the default clip y and panel position; a
 * member's visit button saves the current position before leaving; BtnClose sets it to -1 so the
 * next opening starts from the default.
 */
using UnityEngine;
using System.Collections;

public class CUITeamInfo : CUIBase
{
#region インスペクタ見せ

	[SerializeField]
	private UIGrid						m_TeamListUIGrid;						// リスト拡張グリッド
	[SerializeField]
	private UIDraggablePanel			m_draggablePanel;
	
	[SerializeField]
	private CUIQuestListTerm			m_Term;

#endregion

	private CUIMng						m_CUIMng;
	
	private SceneCampaign				m_Scene;								// シーン
	private ArrayList					m_TeamList;								// チームリスト
	private CampaignQuestInfo			m_CampaignQuestInfo;

	public static CUITeamInfo Open( CUIMng parent, CampaignQuestInfo cmpQuestInfo, UIInfobar info = null )
	{

		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Campaign/New/UI/Campaign_Team_Info")) as GameObject;
		ParentChild.MakeParentChild(parent.gameObject, obj);
		CUITeamInfo ui = obj.GetComponent<CUITeamInfo>();
		ui.Init (parent, cmpQuestInfo);
		return ui;
	}


	private void Init( CUIMng 			parent,
	                   CampaignQuestInfo cmpQuestInfo )
	{
		m_CUIMng = parent;

		// シーンの取り出し
		m_Scene = GameMng.Inst.ThisScene<SceneCampaign>();
		
		// Arrayの初期化
		m_TeamList = new ArrayList();

		m_CampaignQuestInfo = cmpQuestInfo;

		m_Term.Init();

		CreateList ();
	}


	// リスト作成
	private void CreateList()
	{
		foreach( GameObject obj in m_TeamList )
		{
			// 削除可能にしてから削除
			obj.transform.parent = null;
			obj.SetActive(false);
			Destroy( obj );
		}
		
		m_TeamList.Clear();

		CampaignTeamMemberInfo[] infos = GameMng.Inst.PlayerInfo.Campaign.GetTeamMemberInfoAll();
		m_TeamListUIGrid.maxPerLine = infos.Length;
		foreach( CampaignTeamMemberInfo info in infos )
		{
			Add ( info );
		}
		
		m_TeamListUIGrid.maxPerLine = m_TeamList.Count;
		m_TeamListUIGrid.sorted = true;
		m_TeamListUIGrid.Reposition();

		UIPanel panel = m_draggablePanel.gameObject.GetComponent< UIPanel >();
		if (m_CUIMng.TeamInfoScrollPosition > 0) {
            // Caps the saved position at content height minus clip height minus half the default
            // clip; for example, a cellHeight of 100, 10 members, a clip height of 400 and a
            // default clip of -200 give 1000 - 400 + 100 = 700, so a saved 900 becomes 700.
            float overd = m_TeamListUIGrid.cellHeight * m_TeamList.Count - panel.clipRange.w - m_CUIMng.TeamInfoScrollDefaultClip / 2;
			if (m_CUIMng.TeamInfoScrollPosition > overd) {
				m_CUIMng.TeamInfoScrollPosition = overd;
			}
			// Moves by the gap between the saved position and the recorded default position.
			m_draggablePanel.MoveRelative(new Vector3(0, m_CUIMng.TeamInfoScrollPosition - m_CUIMng.TeamInfoScrollDefaultPosition, 0));
		} else {
			// First opening: records the defaults used by later openings, then moves by minus
			// their sum.
			m_CUIMng.TeamInfoScrollDefaultClip = panel.clipRange.y;
			m_CUIMng.TeamInfoScrollDefaultPosition = m_draggablePanel.transform.localPosition.y;
			m_draggablePanel.MoveRelative(new Vector3(0, -m_CUIMng.TeamInfoScrollDefaultClip - m_CUIMng.TeamInfoScrollDefaultPosition, 0));
		}
	}
	
	private void Add( CampaignTeamMemberInfo info )
	{
		GameObject obj = Object.Instantiate(m_Scene.TEAM_LIST_PANEL) as GameObject;
		ParentChild.MakeParentChild(m_TeamListUIGrid.gameObject, obj);
		CUITeamInfoPanel comp = obj.GetComponent<CUITeamInfoPanel>();
		comp.Init( this, info, m_CampaignQuestInfo );
		
		m_TeamList.Add( obj );
	}
	
	// ボタン処理
	public void BtnClose()
	{
		// -1 sends the next CreateList into the default branch.
		m_CUIMng.TeamInfoScrollPosition = -1f;
		m_Scene.SetQuestList ();
	}

	public void SaveScrollPosition()
	{
		m_CUIMng.TeamInfoScrollPosition = m_draggablePanel.transform.localPosition.y;
	}

}
