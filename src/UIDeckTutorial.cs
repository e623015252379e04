/*
 * Runs the tutorial steps of the deck-edit screen. Create loads the tutorial prefab, attaches this
 * component to its panel and initialises it; this builds an EventStage under the main UI panel and
 * hides the sort hint icon. Display(true) reads the current step from the colosseum tutorial state
 * and, for the two deck-edit steps, plays the next tutorial event. When that event closes, the
 * hint icon appears, IsEnd turns true and key focus moves to the auto-edit cursor.
 */
using System;
using UnityEngine;

/// <summary>
/// デッキ編集画面チュートリアル処理。
/// </summary>
public class UIDeckTutorial : MonoBehaviour
{
	/// <summary>
	/// 唯一のインスタンスを返却。
	/// </summary>
	public static UIDeckTutorial Create(){
		GameObject go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("DeckEdit/UI_Tutorial_DeckEdit")) as GameObject;
		UIDeckTutorial tutorial = go.transform.FindChild("Anchor/Panel").gameObject.AddComponent<UIDeckTutorial>();
		tutorial.Init();
		return tutorial;
	}
	
	/// <summary>
	/// 初期化。
	/// </summary>
	public void Init(){
		
		// Init can run from both Create and Start, so this flag keeps setup to a single run.
		if( m_Init )
		{
			return;
		}
		
		m_Scene	= GameMng.Inst.ThisScene<SceneDeckEdit>();
		m_Disp	= false;
		m_IsEnd	= false;
		
		m_Step = 0;
		
		m_TutorialStep = TutorialDefine.ETutorialEvent.eOpening1;
		
		m_IconSort		  = transform.FindChild("Icon_Triangle_Osusume").gameObject;
		
		GameObject anchor = GameObject.Find("MainUI/Camera/Anchor/Panel");
		m_EventStage = EventStage.Create(m_Scene.EVENT_STAGE, anchor);
		ParentChild.MakeParentChild(anchor, m_EventStage.gameObject);
		
		Invalid();

		m_Init = true;
	}
	
	/// <summary>
	/// 非表示管理を設定。
	/// </summary>
	public void Invalid(){
		
		m_IconSort.SetActive(false);
		
	}
	
	/// <summary>
	/// 画面表示を通知。
	/// </summary>
	public void Display(bool disp){
		if (disp) {
			
			m_TutorialStep = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Colosseum.TutorialStep;
			// IsEnd is reset on every display, and only the event's close callback sets it again.
			m_IsEnd = false;
		
			// Any other step opens no tutorial event, so IsEnd stays false.
			switch (m_TutorialStep) {
			case TutorialDefine.ETutorialEvent.eDeckFieldEdit:	// 編集のみ動画あり
			case TutorialDefine.ETutorialEvent.eDeckColEdit:	// 編集のみ動画あり
				ExecDeckEdit();
				break;
			
			}
			
		}

	}
	
	/// <summary>
	/// 自動選択のインジケーターの表示設定
	/// </summary>
	public void SetDispSortIcon(bool disp)
	{
		m_IconSort.SetActive(disp);
	}
	
	/// <summary>
	/// 区間終了判定を返却。
	/// </summary>
	public bool IsEnd()
	{
		return m_IsEnd;
	}
	
	/// <summary>
	/// Unity Method
	/// </summary>
	private void Start(){
		Init();
	}
	
	
	/// <summary>
	/// [デッキ編集] のシーケンス。
	/// </summary>
	private void ExecDeckEdit()
	{
		this.StartEvent(()=>{
			
			m_IconSort.SetActive(true);
			m_IsEnd = true;
			
			// 「こちらの状態を表示」しているところのカーソルがカーソルカーソルを動かせるのでカーソルを移動してあげる
			PSP2CursorBase cursor = ((SceneDeckEdit)GameMng.Inst.Scene).DeckEditMenu.CursorAutoEdit;
			
			PSP2KeyInput.SetCurrentLayerID(0);
			PSP2KeyInput.SetCurrentCursor(cursor);

		});
	}
	
	private void StartEvent(System.Action didEnd)
	{
		if(didEnd != null)
		{
			// The callback is added to EventStage.Inst's DidClose with +=, so it joins any
			// handlers already there.
			EventStage.Inst.DidClose += didEnd;
		}
		EventStage.Inst.Open(
					GameMng.Inst.TutorialMng.GetTutorialEventId(0),
					EventStage.ECloseMode.eAuto,
					defalutOutline: UILabel.Effect.None
					);
		// The tutorial moves on to its next event right after the current one is opened.
		GameMng.Inst.TutorialMng.SetNextEvent();
	}
	
	private void Dump()
	{
		string info = "";
		info += "Disp         : " + m_Disp.ToString();
		info += "\n";
		info += "EndSection   : " + m_IsEnd.ToString();
		info += "\n";
		info += "Step         : " + m_Step.ToString();
		info += "\n";
		info += "EventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId(0).ToString("x8");
		info += "\n";
		info += "TutorialStep : " + m_TutorialStep.ToString();
	}
	
	private bool	m_Init 				= false;
	private bool	m_Disp 				= false;
	private bool	m_IsEnd				= false;	// 区間終了
	private int		m_Step				= 0;
	
	private GameObject			m_IconSort;
	private SceneDeckEdit		m_Scene;
	private EventStage			m_EventStage;
	/// <summary>
	/// Init replaces this starting value with eOpening1.
	/// </summary>
	private TutorialDefine.ETutorialEvent	m_TutorialStep	= TutorialDefine.ETutorialEvent.eInColiseum;
}
