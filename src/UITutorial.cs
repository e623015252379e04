/*
 * Runs the hunt tutorial one stage per Display call. Create loads and initializes the prefab. Init
 * chooses the first stage from TutorialMng: a player who has not finished the first hunt tutorial
 * starts at Start behind the black curtain, while one who has, with a tutorial still running,
 * jumps to Dummy2nd. Stages play EventStage events or popup sequences and then invoke the DidEnd
 * callback passed to Display. Callers poll IsEnd and call Done to move to the next stage.
 */
using UnityEngine;
using System.Collections;

public class UITutorial : MonoBehaviour
{
	/// <summary>
	/// Order matters because Done and SecondTutorial advance with ++. After Touch comes Assult, and
	/// after Dummy2nd comes SecondTutorial.
	/// </summary>
	private enum ETutorial : int {
		Start,		//	起動
		Touch,		//	当たり判定
		Assult,	//	単発
		Dummy2nd,
		SecondTutorial,
		Num,
	}
	private bool m_Init = false;
	public System.Action DidEnd = null;
	private bool m_IsEndGameStart = false;

	private bool m_IsEnd = false;
	/// <summary>
	/// At 0, Display plays the current stage. ExecDeadEnemy and SecondTutorial raise it to 1, after
	/// which every Display call takes the case 1 branch and starts no stage.
	/// </summary>
	private int m_Step = 0;
	[SerializeField] private UITutorialPopUp m_Popup = null;
	[SerializeField] private UISprite m_BlackCurtain = null;
	[SerializeField] private BlinkAnim m_Purpose = null;
	[SerializeField] private GameObject m_Touch = null;
	[SerializeField] private GameObject m_TouchVita = null;
	private ETutorial m_Tutorial = ETutorial.Start;

	/// <summary>
	/// Static. It is true from OpenPopup until the popup's OK callback runs.
	/// </summary>
	public static bool ExistsPopup
	{
		get; private set;
	}

	//-----------------------------------------------------------
	// 自分を作る
	//-----------------------------------------------------------
	public static UITutorial Create()
	{
		GameObject goPrefab = MCSceneAssets.Load("Hunt/UI/UI_Tutorial_Hunt");
		GameObject goRet = (GameObject)Instantiate( goPrefab );
		UITutorial rRet = goRet.GetComponent<UITutorial>();
		// Start calls Init again, but the m_Init guard makes the second call return at once.
		rRet.Init();
		return rRet;
	}

	public void Init()
	{
		if( m_Init )	return;

		m_IsEnd = false;

		// ポップアップのセットアップ
		m_Popup.Init();
		// Hides the popup, curtain, purpose marker and touch guide first. Only the first-time
		// branch below shows the curtain again.
		Invalid();
		if( TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete ) )
		{
			// If the first hunt tutorial is done but no tutorial is running, m_Tutorial keeps its
			// initial value of Start.
			if( TutorialMng.Inst.IsExec() )
			{
				m_BlackCurtain.gameObject.SetActive( false );
				m_Tutorial = ETutorial.Dummy2nd;
			}

		}
		else
		{
			m_BlackCurtain.gameObject.SetActive( true );
			m_Tutorial = ETutorial.Start;
		}

		m_Init = true;
	}

	public void Invalid()
	{
		m_Popup.Valid( false );
		m_BlackCurtain.gameObject.SetActive( false );
		m_Purpose.gameObject.SetActive( false );
		m_Touch.SetActive( false );
	}

	public void Display( bool disp, System.Action didEnd )
	{
		if( disp )
		{
			m_IsEnd = false;

			switch( m_Step )
			{
			case 0:
				DidEnd = didEnd;

				switch( m_Tutorial )
				{
				case ETutorial.Start:
					ExecStartHunt();
					break;
				case ETutorial.Touch:
					ExecPanelTouch();
					break;
				case ETutorial.Assult:
					ExecDeadEnemy();
					break;
				// No event plays here; the touch guide is shown and DidEnd is invoked and cleared
				// at once.
				case ETutorial.Dummy2nd:
					m_Touch.SetActive( true );
					if( DidEnd != null ) DidEnd();
					DidEnd = null;
					m_IsEnd = true;
					break;
				case ETutorial.SecondTutorial:
					m_Touch.SetActive( false );
					StartCoroutine( SecondTutorial() );

					break;
				// For Num, the callback is dropped without being called.
				default:
					DidEnd = null;
					break;
				}

				break;

			// Here m_IsEnd becomes true on both branches. The hunt-end check only decides whether
			// the purpose marker is hidden.
			case 1:

				// ハント終了を検知
				if( TutorialMng.Inst.Hunt.IsEndHunt )
				{
					m_Purpose.gameObject.SetActive( false );
					m_IsEnd = true;
				}
				else
				{
					m_IsEnd = true;
				}
				break;
			}
		}
		else
		{
			// Hiding only marks the stage as ended; it does not hide any objects.
			m_IsEnd = true;
		}
	}

	public void Done()
	{
		// Always advances the local stage. TutorialMng is advanced only while the first hunt
		// tutorial is not yet complete.
		++m_Tutorial;

		if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete ) )
		{
			TutorialMng.Inst.Done();
			TutorialMng.Inst.SetNextEvent();
		}
	}

	public void SetEndGameStart()
	{
		m_IsEndGameStart = true;
	}

	public bool GetEndGameStart()
	{
		return m_IsEndGameStart;
	}

	public bool IsEnd(){ return m_IsEnd; }

	void Start()
	{
		Init();
	}

	//==========================================================
	// 動作定義
	//==========================================================
	private void StartEvent( int eventID, System.Action didEnd )
	{
		// ポップアップ表示関数を登録
		if( didEnd != null )
		{
			// Adds a handler to EventStage.DidClose on each call. It runs the stage callback, then
			// the caller's DidEnd, and clears DidEnd. With a null didEnd no handler is added, so
			// DidEnd is not called from here.
			EventStage.Inst.DidClose += () => {
				if( didEnd != null ) didEnd();
				if( DidEnd != null ) DidEnd();
				DidEnd = null;
			};
		}

		EventStage.Inst.Open( eventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
	}

	//	events_0001
	private void ExecStartHunt()
	{
		StartEvent( TutorialMng.Inst.GetTutorialEventId() , () => {
			// エリアが表示され、索敵ポイントが表示
			m_BlackCurtain.gameObject.SetActive( false );
			m_Touch.SetActive( true );
			m_IsEnd = true;
		} );
	}

	//	events_0002
	private void ExecPanelTouch()
	{
		m_Touch.SetActive( false );

		// Shows popup index 0 in first style. After OK it hides the popup, plays the event, then
		// closes the popup and shows the purpose marker.
		OpenPopup( true, 0, () => {
			m_Popup.Valid( false );
			StartEvent( TutorialMng.Inst.GetTutorialEventId(), () => {
				ClosePopup();
				m_Purpose.gameObject.SetActive( true );
				m_IsEnd = true;
			} );
		} );
	}

	//	events_0003
	private void ExecDeadEnemy()
	{
		m_Purpose.gameObject.SetActive( false );

		StartEvent( TutorialMng.Inst.GetTutorialEventId(), () => {

			m_Purpose.gameObject.SetActive( true );
			m_Step += 1; // 最終処理を通したくない為、無理やり１進める
			m_IsEnd = true;

		} );		
	}

	private System.Collections.IEnumerator SecondTutorial()
	{
		int index = 0 ;
		bool isEvent = true;

		// Shows popups 0, 1 and 2 in turn, each time waiting one frame per check until the OK
		// callback clears isEvent. An out-of-range index fires the callback inside Open, so that
		// wait ends without yielding.
		OpenPopup( false, index++, () => {
			isEvent = false;
		} );

		while( isEvent )
		{
			yield return null;
		}

		isEvent = true;

		OpenPopup( false, index++, () => {
			isEvent = false;
		} );

		while( isEvent )
		{
			yield return null;
		}

		isEvent = true;

		OpenPopup( false, index++ , () => {
			isEvent = false;
		} );

		while( isEvent )
		{
			yield return null;
		}

		ClosePopup();

		// This stage advances m_Tutorial itself and also raises m_Step, then ends the same way as
		// Dummy2nd.
		++m_Tutorial;
		m_Step += 1; // 最終処理を通したくない為、無理やり１進める
		if( DidEnd != null) DidEnd();
		DidEnd = null;
		m_IsEnd = true;
	}

	/// <summary>
	/// Shows the popup and curtain only if the popup is hidden. DidOk is replaced on every call, so
	/// only the latest callback runs.
	/// </summary>
	private bool OpenPopup( bool is1st, int index, System.Action didEnd )
	{
		// 強制的に起動している場合閉じる
		if( !m_Popup.isValid )
		{
			m_Popup.Valid( true );
			m_BlackCurtain.gameObject.SetActive( true );
		}

		ExistsPopup = true;

		m_Popup.DidOk = () => {
			ExistsPopup = false;
			if( didEnd != null ) didEnd();
		};
		
		// Returns false when the second-hunt index is past the end of the list; in that case the
		// callback has already run.
		return m_Popup.Open( is1st, index );
	}

	private void ClosePopup()
	{
		m_BlackCurtain.gameObject.SetActive( false );
		m_Popup.Valid( false );
	}

	private int GetHuntCount()
	{
		return TutorialMng.Inst.Hunt.GetHuntCount();
	}

	// ダンプ

	private void Dump()
	{
		string Dump = string.Empty;
		Dump = Dump + "EndSection   : " + m_IsEnd.ToString() + "\n"
			+ "EventID      : " + TutorialMng.Inst.GetTutorialEventId().ToString("x8") + "\n"
			;
	}
}
