/*
 * Create builds the single instance and keeps it in Inst, and OnDestroy clears it again.
 * Display(true) picks the section from tutorial progress, opens its event and subscribes to its
 * close, which sets m_IsEnd; the caller then polls IsEnd and IsNext. Display(false) hides the
 * arrow and, in the end section, sends the arena completion increment and re-enables buttons when
 * that returns.
 */
using UnityEngine;

/// <summary>
/// コロシアム画面チュートリアル. A section is one tutorial event: choosing the league, choosing a
/// rival, and after the three battles the end, which completes the arena revision.
/// </summary>
public class UIColosseumTutorial : MonoBehaviour
{
	private enum ESection
	{
		eSelectLeague,
		eSelectRival,
		eEnd,
	}

	public static UIColosseumTutorial Inst { get; private set; }

	public static void Create()
	{
		GameObject go = Object.Instantiate( MCSceneAssets.Load( "Colosseum/UI_Tutorial_Colosseum" ) ) as GameObject;
		Inst = go.AddComponent<UIColosseumTutorial>();
		Inst.Init();
	}

	/// <summary>「対戦する」アイコンを parent の下に生成</summary>
	public static GameObject CreateIconBattle( GameObject parent )
	{
		GameObject icon = Object.Instantiate( MCSceneAssets.Load( "Colosseum/Icon_Triangle_Battle" ) ) as GameObject;
		ParentChild.MakeParentChild( parent, icon );
		return icon;
	}

	private void Init()
	{
		m_Arrow = transform.FindChild( "Icon_Triangle" ).gameObject;
		GameObject anchor = GameObject.Find( "UI Colosseum/Camera/Anchor/Panel" );
		// The event stage is created under the colosseum panel here, so EventStage.Inst exists
		// before Display opens an event.
		EventStage.Create( GameMng.Inst.ThisScene<SceneColosseum>().EVENT_STAGE, anchor );
		Invalid();
	}

	/// <summary>表示: disp で今の区間のイベントを開始、false で閉じる</summary>
	public void Display( bool disp )
	{
		if( !disp )
		{
			m_Arrow.SetActive( false );
			if( m_Section == ESection.eEnd )
			{
				// コロシアム3戦完了: 操作を戻す
				TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eAreanaComplete, () =>
				{
					TutorialMng.Inst.TutorialValidButton();
				});
			}
			return;
		}

		m_IsEnd		= false;
		// Returns before subscribing, so IsEnd stays false after this call.
		if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eDeckColEdit ) )
		{
			// アリーナデッキの編成前: 話はデッキ編集で、ここは編成ボタンだけ(UIColosseumOption.TutorialLock)
			m_Arrow.SetActive( false );
			return;
		}
		m_Section	= GetSection();
		m_Arrow.SetActive( m_Section != ESection.eEnd );
		// OnEventClose unsubscribes itself, so each Display adds one handler that fires once.
		EventStage.Inst.DidClose += OnEventClose;
		EventStage.Inst.Open( TutorialMng.Inst.GetTutorialEventId( 0 ), EventStage.ECloseMode.eAuto );
		TutorialMng.Inst.SetNextEvent();
	}

	/// <summary>非表示にして区間の終了待ちをやめる(リーグ選択の演出中)</summary>
	public void Invalid()
	{
		m_IsEnd = false;
		m_Arrow.SetActive( false );
	}

	/// <summary>区間のイベントが閉じた</summary>
	public bool IsEnd()
	{
		return m_IsEnd;
	}

	/// <summary>イベント中に進行が変わり、次の区間がある</summary>
	public bool IsNext()
	{
		// True only after the event closed and progress moved on, for example when the league was
		// chosen during the event and GetSection now returns eSelectRival.
		return m_IsEnd && m_Section != GetSection();
	}

	/// <summary>リーグパネルが選ばれた: リーグ選択のステップを完了</summary>
	public void SetColiPanel()
	{
		m_Arrow.SetActive( false );
		// Done is called only while the current step is the league selection; any other step is
		// left as it is.
		if( TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eSelectColiseum )
		{
			TutorialMng.Inst.Done();
		}
	}

	private ESection GetSection()
	{
		if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eSelectColiseum ) )
		{
			return ESection.eSelectLeague;
		}
		return TutorialMng.Inst.Colosseum.IsBattleEnd() ? ESection.eEnd : ESection.eSelectRival;
	}

	private void OnEventClose()
	{
		EventStage.Inst.DidClose -= OnEventClose;
		m_IsEnd = true;
	}

	private void OnDestroy()
	{
		if( Inst == this )
		{
			Inst = null;
		}
	}

	private GameObject	m_Arrow;
	private bool		m_IsEnd		= false;
	private ESection	m_Section	= ESection.eSelectLeague;
}
