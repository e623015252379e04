/*
 * Runs an event stage. Open loads or builds a command list and Play resets the cursor; Update then
 * drives Step each frame, looping while a command finishes at once, so several instant commands
 * run in one frame. Waiting commands (message, timed wait, action, dialog) keep m_isWait set and
 * return false until their condition holds. A dialog answer jumps to a task ID. Reaching the end,
 * an exit command or a missing task calls Close, which fires DidClose once.
 */
using System;
using UnityEngine;

/// <summary>
/// イベントステージ(会話演出)。イベントのコマンドを順に流す: キャラの入退場、背景、効果、メッセージ(タップで送る)、
/// 待ち、アクション(UIEventAction_00)、確認(はい/いいえでタスクへ飛ぶ)、終了。メッセージは会話ウインドウ(EventStageMsgWnd)に設定の速さで流れる:
/// 流れている間のタップで全文を出し、出し終わった後のタップで次へ進む。
/// </summary>
public class EventStage : MonoBehaviour
{
	public enum ECloseMode
	{
		eAuto,		// 終了コマンドで閉じる
	}

	private const float MES_AUTO_TIME = 2.0f;	// タッチを受けないときのメッセージ表示時間

	public static EventStage Inst { get; private set; }

	public event Action DidClose;

	private EventStageData m_Data;
	private int m_Index;
	private bool m_isWait;
	private bool? m_Answer;
	private bool m_isActEnd;	// アクション演出が終わった
	private object[] m_FormatArgs;
	private bool m_isTouchEnable = true;
	private Timer m_Timer = new Timer( 0.0f );
	/// <summary>
	/// Set by OnClick and consumed on the next Update, so one tap on the stage counts only once.
	/// </summary>
	private bool m_isTap;
	private EventStageMsgWnd m_MsgWnd;	// 名前とメッセージのウインドウ

	public bool isOpen { get; private set; }
	public ECloseMode CloseMode { get; private set; }
	public UILabel.Effect Outline { get; private set; }
	public string Name { get; private set; }
	public string Mes { get; private set; }
	/// <summary>表示中の確認ダイアログのメッセージ(無ければ空)</summary>
	public string DlgMes { get; private set; }
	public EventDataDefine.EBgType BGType { get; private set; }
	public EventDataDefine.ETalkEfffect Effect { get; private set; }

	public static EventStage Create( GameObject prefab, GameObject parent )
	{
		GameObject go = Instantiate( prefab ) as GameObject;
		EventStage stage = go.GetComponent<EventStage>();
		if( stage == null )
		{
			stage = go.AddComponent<EventStage>();
		}
		stage.Init( parent );
		return stage;
	}

	public static EventStage Create( GameObject parent )
	{
		return Create( MCSceneAssets.Load( "Common/EventStage" ), parent );
	}

	void Awake()
	{
		// The last stage to wake becomes Inst; OnDestroy clears it only if it still points at this
		// stage.
		Inst = this;
		GameObject wnd = Instantiate( MCSceneAssets.Load( "Common/EventStageMsgWnd" ) ) as GameObject;
		ParentChild.MakeParentChild( gameObject, wnd );
		m_MsgWnd = wnd.GetComponent<EventStageMsgWnd>();
		m_MsgWnd.Init();
	}

	void OnDestroy()
	{
		if( Inst == this ) Inst = null;
	}

	public void Init( GameObject uiRoot )
	{
		ParentChild.MakeParentChild( uiRoot, gameObject );
	}

	public void SetTouchEnable( bool enable )
	{
		m_isTouchEnable = enable;
	}

	/// <summary>メッセージに入れる値({0}...)</summary>
	public void SetFormatText( object[] args )
	{
		m_FormatArgs = args;
	}

	/// <summary>イベントIDのイベントを始める(データが無ければ false)</summary>
	public bool Open( int id, ECloseMode mode, UILabel.Effect defalutOutline = UILabel.Effect.None )
	{
		// A missing ID returns false without calling Play, so the stage's open state is unchanged.
		if( !GameMng.Inst.QuestMng.EventDataMng.Load( id ) )
		{
			return false;
		}
		CloseMode = mode;
		Outline = defalutOutline;
		return Play( new EventCmdCreator().CreateEvStageData() );
	}

	/// <summary>一言だけのイベントを始める(isFadeIn ならキャラはフェードで入る)</summary>
	public bool Open( EventSimpleInfo info, bool isFadeIn )
	{
		CloseMode = ECloseMode.eAuto;
		return Play( info.CreateStageData( isFadeIn ) );
	}

	public bool IsClose()
	{
		return !isOpen;
	}

	/// <summary>確認ダイアログの答え</summary>
	public void Answer( bool isYes )
	{
		m_Answer = isYes;
	}

	private bool Play( EventStageData data )
	{
		if( data == null )
		{
			return false;
		}
		m_Data = data;
		m_Index = 0;
		m_isWait = false;
		// Clears leftovers from a previous run, so the first Step starts at command 0 with no
		// pending wait or text.
		Name = Mes = DlgMes = string.Empty;
		m_MsgWnd.SetFontEffect( Outline );
		isOpen = true;
		gameObject.SetActive( true );
		return true;
	}

	void Update()
	{
		// The tap is read once per frame and passed only to the first Step; later steps in the
		// same frame get false, so one tap cannot pass two messages.
		bool tap = m_isTouchEnable && ( m_isTap || AppMng.Inst.InputMng.IsDown() );
		m_isTap = false;
		while( isOpen && Step( tap ) )
		{
			tap = false;
		}
	}

	/// <summary>ステージがタップされた(次のフレームでメッセージを送る)</summary>
	void OnClick()
	{
		m_isTap = true;
	}

	/// <summary>今のコマンドを進める。すぐ次へ進めるなら true。</summary>
	private bool Step( bool tap )
	{
		EventCmdData cmd = m_Data.Cmds[m_Index];
		switch( cmd.Cmd )
		{
		case EventStageDefine.ECmd.eBGSet:
			BGType = cmd.BGType;
			break;
		case EventStageDefine.ECmd.eEffect:
			Effect = cmd.Effect;
			break;
		case EventStageDefine.ECmd.eMesWndDis:
			Name = Mes = string.Empty;
			m_MsgWnd.Invalid();
			break;
		case EventStageDefine.ECmd.eMes:
			if( !m_isWait )
			{
				Name = cmd.Name;
				Mes = m_FormatArgs != null ? Localization.Localize( cmd.Mes, m_FormatArgs ) : Localization.Localize( cmd.Mes );
				m_MsgWnd.SetWindowMode( cmd.WndDisp, cmd.WndType );
				m_MsgWnd.Set( Name, Mes );
				m_Timer.Set( MES_AUTO_TIME );
				m_isWait = true;
				// The first visit to a message only shows it and starts the auto timer; a tap in
				// that same frame is ignored.
				return false;
			}
			// タッチ: 流れている間のタップは全文を出す。タッチなし: 出し終わってから MES_AUTO_TIME で次へ
			if( m_isTouchEnable && tap && !m_MsgWnd.isComp ) m_MsgWnd.DispAllText();
			// Example with touch enabled: a tap while the text is still running shows the full
			// text and stays here; a later tap, once isComp is true, moves on.
			if( !m_MsgWnd.isComp || !( m_isTouchEnable ? tap : m_Timer.Update() ) ) return false;
			break;
		case EventStageDefine.ECmd.eWait:
			if( !m_isWait )
			{
				m_Timer.Set( cmd.WaitTime );
				m_isWait = true;
			}
			if( !m_Timer.Update() ) return false;
			break;
		case EventStageDefine.ECmd.eAction:
			// アクション演出(ActType のボタン、押すと ActTime ミリ秒のゲージ)が終わったら次へ
			if( !m_isWait )
			{
				m_isActEnd = false;
				m_isWait = true;
				// The handler only sets a flag; the stage moves on at the next Step after DidEnd
				// fires.
				UIEventAction_00.Open( cmd.ActType, cmd.ActTime ).DidEnd += () => m_isActEnd = true;
			}
			if( !m_isActEnd ) return false;
			break;
		case EventStageDefine.ECmd.eDialog:
			if( !m_isWait )
			{
				DlgMes = Localization.Localize( cmd.DlgMes );
				m_Answer = null;
				m_isWait = true;
				Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( DlgMes, false );
				// Each handler disposes the dialog before recording the answer, which the next
				// Step reads.
				dialog.DidYes += () => { dialog.Dispose(); Answer( true ); };
				dialog.DidNo += () => { dialog.Dispose(); Answer( false ); };
			}
			if( m_Answer == null ) return false;
			DlgMes = string.Empty;
			m_isWait = false;
			// The jump target runs without the index increment below; a TaskYes or TaskNo of 0
			// closes the stage.
			return Jump( m_Answer.Value ? cmd.TaskYes : cmd.TaskNo );
		case EventStageDefine.ECmd.eExit:
			Close();
			return false;
		}
		m_isWait = false;
		if( ++m_Index >= m_Data.Cmds.Length )
		{
			Close();
			return false;
		}
		return true;
	}

	/// <summary>タスクIDへ飛ぶ(0か見つからなければ終了)</summary>
	private bool Jump( int taskId )
	{
		// Example: task 0 gives -1 and closes; task 12 found at index 5 resumes there, and because
		// true is returned, Update runs it in the same frame.
		m_Index = taskId != 0 ? m_Data.IndexOfTask( taskId ) : -1;
		if( m_Index < 0 )
		{
			Close();
			return false;
		}
		return true;
	}

	private void Close()
	{
		isOpen = false;
		Name = Mes = string.Empty;
		m_MsgWnd.Invalid();
		m_FormatArgs = null;
		// 閉じた通知は開いた分だけ: 呼ぶ前に外す (次のイベントの登録はそのイベントで呼ばれる)
		Action didClose = DidClose;
		DidClose = null;
		if( didClose != null ) didClose();
	}
}
