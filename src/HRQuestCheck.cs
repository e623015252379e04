/**
 * Campaign用のクエクリ確認処理
 */

using UnityEngine;

/// <summary>
/// A component that checks the running campaign hunt quest after play. It shows a time-over dialog
/// or a clear dialog, then calls the caller's end callback and destroys its own GameObject; Open
/// either reuses a live instance or builds and initializes a new one.
/// </summary>
public class HRQuestCheck : MonoBehaviour, System.IDisposable
{
	//-------------------------------------------------------------	
	// 実行情報
	private	QuestInfo		m_ExecInfo;
	// クリアしている
	private bool m_isClear;
	/// <summary>
	/// Set by CompleteNotice and run by CallEnd. Dispose sets it to null, so each end path calls
	/// CallEnd before Dispose.
	/// </summary>
	private System.Action DidEnd = null;

	//-------------------------------------------------------------
	// クリアしているか
	public bool	isClear
	{
		// Stays false from Init until IsQuestClear runs inside CompleteNotice. The time-over path
		// never updates it.
		get{ return m_isClear; }
	}

	//-------------------------------------------------------------
	// 実行中か
	public bool	isOpen
	{
		// Start turns the component off, and only the clear path of CompleteNotice turns it back
		// on, so true means a clear dialog is under way.
		get{ return enabled; }
	}

	//-------------------------------------------------------------
	// 実行クエクリ情報
	public QuestInfo	QuestInfo
	{
		get{ return m_ExecInfo; }
	}
	//-------------------------------------------------------------
	// 実行中かどうか
	public bool isExec
	{
		get{ return m_ExecInfo != null; }
	}

	//-------------------------------------------------------------
	// Open
	public static HRQuestCheck Open()
	{
		// Open reuses any existing instance without calling Init again, so the quest info is
		// captured once, when the object is first created.
		HRQuestCheck instance = Find();
		if( instance != null )
		{
			return instance;
		}
		// 生成
		GameObject goParent = new GameObject();
		HRQuestCheck rInst = goParent.AddComponent<HRQuestCheck>();
		// Init runs right after AddComponent and before Unity calls Start, so m_ExecInfo is
		// already set when Open returns.
		rInst.Init();

		return rInst;
	}
	//-------------------------------------------------------------
	// 検索
	public static HRQuestCheck Find()
	{
		HRQuestCheck SceneInst = FindObjectOfType( typeof(HRQuestCheck) ) as HRQuestCheck;
		return SceneInst;
	}

	public static void TryDispose()
	{
		HRQuestCheck SceneInst = Find();
		if( SceneInst != null )
		{
			SceneInst.Dispose();
		}
	}

	//-------------------------------------------------------------
	public void Dispose()
	{
		DidEnd = null;		
		// Destroys the whole host object that Open created, not just this component.
		GameObject.Destroy( this.gameObject );
	}
	
	//---------------------------------------
	// 終了通知
	private void CallEnd()
	{
		if( DidEnd != null ) DidEnd();
	}
	//---------------------------------------
	// クエスト終了通知
	// クリアをできたかを返す
	private bool IsQuestClear()
	{
		// The result is cached in m_isClear as well as returned, which is what isClear later
		// reads.
		m_isClear = IsExecInfoState( QuestDefine.EState.eClear );
		return m_isClear;
	}

	//---------------------------------------
	// 実行情報のステータスが引数と同じならtrueを返す
	private bool IsExecInfoState( QuestDefine.EState state )
	{
		// Returns false when no quest was found. The else branch below also returns false for
		// non-campaign quests, so for them CompleteNotice finds neither time-over nor clear and
		// ends at once.
		if( !isExec )	return false;

		QuestInfo local = null;
		// キャンペーン中はキャンペーンのクエストクリア情報にState情報があるのでそこから調べる
		if( m_ExecInfo.IsCampaign )
		{
			// The state comes from the campaign's own record for this quest ID, not from the state
			// held in m_ExecInfo.
			local = GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(m_ExecInfo.ID);
		}
		else
		{
			return false;
		}

		// 実行クエストからクリアを確認
		if( local == null )					return false;
		if( local.QuestState == state )		return true;
		return false;
	}

	//---------------------------------------
	//	終了報告
	public void CompleteNotice( System.Action didEnd )
	{
		DidEnd = didEnd;

		// タイムオーバーか確認
		if( IsExecInfoState( QuestDefine.EState.eTimerOver ) )
		{
			// ダイアログ準備
			// UI画面暗転完了後
			PrepareDialogOpen( () => {
				Dialog_SystemOk wndTimeout = Dialog_SystemOk.Open( "CAMPAIGN_QUEST_END", true, true, true );
				wndTimeout.DidOk += () => {
					wndTimeout.Dispose();
					// CallEnd must run before Dispose, because Dispose sets DidEnd to null.
					CallEnd();
					Dispose();
				};
				// Turns button input back on after the dialog opens. PrepareDialogOpen turns it
				// off only when the fade is already open.
				InputMng.IsButtonEnable = true;
			} );
			return;
		}
		if( !IsQuestClear() )
		{
			// クリアしていない場合終了
			CallEnd();
			Dispose();
			return;
		}

		base.enabled = true;
		
		// UI画面暗転完了後
		PrepareDialogOpen( () => {
			// クリアしていれば表示
			Dialog_SystemOk wnd = Dialog_SystemOk.Open( "MISSION_QUEST_CLEAR_00", true, true, true );
			// Inserts the quest title into the localized clear message.
			wnd.Format( m_ExecInfo.Title );
			wnd.DidOk += () => {
				wnd.Dispose();
				CallEnd();
				Dispose();
			};
			InputMng.IsButtonEnable = true;
			} );
	}

	/// <summary>
	/// If the fade is not open, starts a 0.3 s fade-in and adds a handler to Fade.DidEnd that runs
	/// the callback when the fade finishes. Otherwise it turns button input off and runs the
	/// callback immediately.
	/// </summary>
	private static void PrepareDialogOpen( System.Action didEnd )
	{
		// UIクラス影を作る
		if( !GraphicsMng.Inst.Fade.IsOpen )
		{
			GraphicsMng.Inst.Fade.In( 0.3f );
			GraphicsMng.Inst.Fade.DidEnd += () => {
				didEnd();
			};
		}
		else
		{
			InputMng.IsButtonEnable = false;
			didEnd();
		}
	}

	//-------------------------------------------------------------
	// 初期化
	private void Init()
	{
		m_isClear = false;
		SetQuestInfo();

		// インスタンスを使う
		this.gameObject.name = "Inst_" + GetType();
		// Keeps the checker alive across scene loads.
		DontDestroyOnLoad( this.gameObject );
	}

	private void SetQuestInfo()
	{
		// The campaign's running hunt quest is tried first. QuestMng's running hunt quest is used
		// only when the campaign has none.
		m_ExecInfo = GameMng.Inst.PlayerInfo.Campaign.GetExecQuestByType(QuestDefine.EType.eHunt);

		if( m_ExecInfo == null )
		{
			m_ExecInfo = QuestMng.Inst.QuestInfoMng.GetExecQuestByType( QuestDefine.EType.eHunt );
		}
	}

	//-------------------------------------------------------------
	void Start()
	{
		// 最初はコンポーネントを無効にする
		enabled = false;
	}

	//-------------------------------------------------------------
	void Update()
	{
	}
}
