/*
 * Builds the scrolling campaign activity log once, in Init. The template label splits each entry's
 * text into its wrapped lines, and each line becomes its own panel in a grid, with blank panels
 * between entries. After layout, content that overflows the clip area is scrolled so its end is in
 * view. Open and Close only show or hide the log.
 */
using UnityEngine;

public class CUIQuestListLog : MonoBehaviour
{
	private SceneCampaign			m_scene;
	private GameObject				m_parent;
	
	
	public void Init()
	{
		m_scene = GameMng.Inst.ThisScene<SceneCampaign>();

		// 親取得
		m_parent = transform.FindChild ("Log_List/Grid").gameObject;

		// スクロールバーの初期化
		InitScrollBar ();

		CreateList ();
	}
	
	public void Open()
	{
		gameObject.SetActive (true);
	}
	
	public void Close()
	{
		gameObject.SetActive (false);
	}

	private void InitScrollBar()
	{
		UIDraggablePanel draggablePanel = transform.FindChild ("Log_List").GetComponent<UIDraggablePanel>();
		draggablePanel.verticalScrollBar = transform.FindChild ("Scroll Bar").GetComponent<UIScrollBar>();
	}
	
	// リスト作成
	private void CreateList()
	{
		// キャンペーンとキャンペーン内イベントのログを表示
		CampaignActivity activity = GameMng.Inst.PlayerInfo.Campaign.Activity;
		int logCnt = activity.GetLogCnt();
		int nActiveQuest = GameMng.Inst.PlayerInfo.Campaign.GetActiveQuestList().Length;

		int linecount = 0;
		// With no active quests, an end line taken from log 0 goes first, with STR_ENDLINE as its
		// colour prefix.
		if(nActiveQuest == 0 && logCnt > 0){
			linecount = setLogPanel(linecount, activity.GetLog(0).EndLogforLineDivide, CampaignActivityInfo.STR_ENDLINE );
		}

		int i = 0;
		for( ; i < logCnt; i++ )
		{
			linecount = setLogPanel( linecount, activity.GetLog(i).LogforLineDivide, activity.GetLog(i).GetColor() );

			// 最後の行(最新のログ)以外は、空行挿入
			if( i < logCnt - 1 || nActiveQuest == 0)
			{
				linecount = setLogPanel( linecount, string.Empty, string.Empty );
			}
		}

		// レイアウトを設定
		UIGrid uiGrid = m_parent.GetComponent<UIGrid>();
		uiGrid.maxPerLine = linecount;			// 一行あたりのパネル数を拡張
		uiGrid.sorted = true;
		uiGrid.Reposition();

		// スクロールバーの位置を修正
		UIDraggablePanel draggablePanel = gameObject.transform.GetComponentInChildren<UIDraggablePanel>();
		UIPanel clipArea = gameObject.transform.GetComponentInChildren<UIPanel>();
		// Overflow is content height plus an 8 margin minus clip height; for example, a cellHeight
		// of 30, 20 lines and a clip of 400 gives 600 + 8 - 400 = 208, so the content moves by
		// 208.
		float overd = uiGrid.cellHeight * linecount + 8f - clipArea.clipRange.w;
		if (overd > 0f)
		{
			draggablePanel.MoveRelative( new Vector3( 0,overd,0 ) );
		}
	}

	/// <summary>
	/// Returns the next free index. The scene's LOG_PANEL label measures how the text wraps, and
	/// processedText gives the wrapped lines.
	/// </summary>
	private int setLogPanel( int index, string text, string color_code ){
		UILabel uilabel_tempate = m_scene.LOG_PANEL.GetComponent<UILabel>();
		uilabel_tempate.text = text;

		string[] multiLines = uilabel_tempate.processedText.Split(new char[]{'\n'});

		// Panel names count down as the index rises, so the sorted grid places higher indices
		// first; creating lines from last to first keeps each entry's first line ahead of its
		// later lines.
		for(int j=multiLines.Length-1; j>=0; --j){
			GameObject obj = Object.Instantiate( m_scene.LOG_PANEL ) as GameObject;
			ParentChild.MakeParentChild( m_parent, obj );
			CUIQuestListLogPanel comp = obj.AddComponent<CUIQuestListLogPanel>();
			comp.Init( index, color_code + multiLines[j] );
			index++;
		}
		return index;
	}
}
