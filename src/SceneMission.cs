/*
 * Runs one dungeon floor as a step machine. Start asks the server to enter, and StartFloor places
 * the current block and either starts that block's event or waits for the walk button. Update
 * advances only the current step. A walk sends two requests in sequence and then waits in eNext
 * until the event manager reports the next block, which loops back to StartFloor. Event results
 * arrive as Reward* messages that pick the next step. End only records the target scene, and the
 * change happens once the direction manager finishes. MissionInfo.isBattle carries the battle
 * hand-off across the scene change in both directions.
 */
using UnityEngine;

/// <summary>
/// ミッション(ダンジョンのフロア)シーン。サーバーの今いるマスからイベントを作って回し、
/// イベントの結果(SendMessage の Reward*)で次のマスへ進む・戦闘へ移る・クリアして戻る。
/// </summary>
public class SceneMission : SceneBase
{
	/// <summary>イベントの結果でシーンに渡す報酬・消費</summary>
	public class MissionReward
	{
		/// <summary>
		/// Only checked as greater than zero in RewardSubPlayerEnergy.
		/// </summary>
		public int Energy;	// 消費するHP
	}

	/// <summary>
	/// Update has no case for eEnter or eConnect, so nothing is polled while a request is out. The
	/// request callbacks move the step on.
	/// </summary>
	private enum EStep
	{
		eEnter,		// ミッションに入る通信中
		eEvent,		// マスのイベント中
		eWalk,		// 歩くボタン待ち
		eConnect,	// 歩く通信中
		eNext,		// 次のマスの反映待ち
		eEnd,		// 終了演出中
	}

	[SerializeField] private MissionFieldMng	m_FieldMng;
	[SerializeField] private MissionUIManager	m_UIMng;
	[SerializeField] private MUIEffectMng		m_EffectMng;
	[SerializeField] private MUIDirectionMng	m_DirMng;
	[SerializeField] private UIHeader			m_Header;	// HP と回復ボタン
	[SerializeField] private MUIDirectionLvup	m_Lvup;		// レベルアップ演出

	private MEventMng m_EventMng;
	private EStep m_Step;
	/// <summary>
	/// Set by End and read once in the eEnd case of Update.
	/// </summary>
	private Define.EScene m_NextScene;

	public MissionFieldMng FieldMng		{ get { return m_FieldMng; } }
	public MissionUIManager UIMng		{ get { return m_UIMng; } }
	public MUIEffectMng EffectMng		{ get { return m_EffectMng; } }
	public MUIDirectionMng DirMng		{ get { return m_DirMng; } }

	void Start()
	{
		m_EffectMng.Init();
		m_DirMng.Init( m_UIMng );
		m_EventMng = new MEventMng( this, m_UIMng );
		// フッター: 酒場のクエストボードからあきらめられる(歩くボタン待ちの間だけ押せる)
		UIFooter footer = UIFooter.Open();
		footer.DidBar = () => UIQuestBoard.Open();
		footer.Disp();
		// The footer stays disabled except while waiting for the walk button. WaitWalk enables it,
		// and Walk disables it again.
		footer.SetEnableCtrl( false );

		MissionInfo info = GameMng.Inst.MissionInfo;
		// RewardJumpSceneBattle set this before leaving, so arriving with it true means the battle
		// just ended. Clearing it first keeps a later entry from being treated as a return.
		if( info.isBattle )
		{
			// 戦闘から戻ってきた
			info.isBattle = false;
			info.FloorMng.SetBattleEnd( GameMng.Inst.CurrentCardBattleWin );
		}
		else
		{
			// Records the level before the floor. After a battle the level held earlier is kept,
			// so StartFloor can show a level-up earned in the battle.
			GameMng.Inst.PlayerInfo.HoldOldLevel();
		}
		m_Step = EStep.eEnter;
		info.FloorMng.RequestEnter( success => {
			if( success )
			{
				StartFloor();
			}
			else
			{
				End( Define.EScene.eHome );
			}
		} );
	}

	void Update()
	{
		switch( m_Step )
		{
		case EStep.eEvent:
			m_EventMng.Update();
			break;
		case EStep.eWalk:
			// Polled each frame. Walk changes the step or resets the selection, so the press is
			// handled once.
			if( m_UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eWalk )
			{
				Walk();
			}
			break;
		case EStep.eNext:
			// Polled each frame, and StartFloor runs once this returns true.
			if( m_EventMng.UpdateFloor() )
			{
				StartFloor();
			}
			break;
		case EStep.eEnd:
			if( m_DirMng.IsEnd() )
			{
				AppMng.Inst.SetNextScene( m_NextScene );
				// Stops Update so the scene change is requested only once.
				enabled = false;
			}
			break;
		}
	}

	/// <summary>今のマスを置き、イベントがあれば始める。無ければ歩くボタンを出す。</summary>
	private void StartFloor()
	{
		// 歩いて・戦闘に勝ってレベルが上がっていればレベルアップ演出(酒場の報酬と同じ)
		PlayerInfo player = GameMng.Inst.PlayerInfo;
		if( player.DoesLevelUp() )
		{
			m_Lvup.Set( player.GetOldLvState(), player.GetPlayerLvState(), player.GetNeedExpForNextLevel() );
			m_Lvup.StartAnim();
		}
		// Rebases the old level after the check so the next check counts only new gains.
		player.HoldOldLevel();
		// The return value is ignored here. The call refreshes Floor before SetStartBlock reads
		// it.
		m_EventMng.UpdateFloor();
		m_FieldMng.SetStartBlock( MissionFieldDefine.EFieldType.ePassage, m_EventMng.Floor );
		if( m_EventMng.StartEvent() )
		{
			m_Step = EStep.eEvent;
			return;
		}
		WaitWalk();
	}

	private void WaitWalk()
	{
		m_UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
		m_UIMng.SetEnableFooter( true );
		m_Step = EStep.eWalk;
	}

	/// <summary>1歩進む(HPが足りなければ回復を促す)</summary>
	private void Walk()
	{
		QuestInfo quest = GameMng.Inst.MissionInfo.QuestInfo;
		// For example, HP 4 against a move cost of 5 opens the recovery prompt, and the step stays
		// unchanged.
		if( GameMng.Inst.PlayerInfo.HP < quest.Mission_MoveHP )
		{
			m_UIMng.Btn3DMng.ResetSelect();
			UIHeader.SharedInstance.DidTapRecover();
			return;
		}
		// Switching step first keeps Update from calling Walk again while the request is out.
		m_Step = EStep.eConnect;
		m_UIMng.Btn3DMng.SetEnable( false );
		m_UIMng.SetEnableFooter( false );
		MissionFloorMng floorMng = GameMng.Inst.MissionInfo.FloorMng;
		floorMng.PreRequestStepMission( success => {
			// A time-over ends the mission even when the request succeeded. A plain failure just
			// returns to waiting for the walk button.
			if( !success || quest.isTimeOver )
			{
				if( !quest.isTimeOver )
				{
					WaitWalk();
					return;
				}
				m_DirMng.MissionFailed();
				End( Define.EScene.eHome );
				return;
			}
			floorMng.RequestProcessToCache( false, false, ok => {
				if( !ok )
				{
					WaitWalk();
					return;
				}
				m_FieldMng.StartAnim();
				// From here Update polls UpdateFloor until the new block is ready.
				m_Step = EStep.eNext;
			} );
		} );
	}

	private void End( Define.EScene next )
	{
		m_NextScene = next;
		// Update changes scene only after m_DirMng.IsEnd, so any failure or clear direction plays
		// first.
		m_Step = EStep.eEnd;
	}

	// ---- イベントの結果(MEvent* が SendMessage で送る) ----

	/// <summary>戦闘を放棄した: サーバーに負けとして伝えHPを払う</summary>
	void RewardSubPlayerEnergy( MissionReward reward )
	{
		// A zero or negative Energy sends nothing.
		if( reward.Energy > 0 )
		{
			m_EventMng.PushProcess( true, false );
		}
	}

	/// <summary>部屋に入らず通り過ぎた</summary>
	void RewardRoomThrough()
	{
		Walk();
	}

	/// <summary>部屋のイベントが終わった: その場から歩く</summary>
	void RewardRoomEventEnd()
	{
		WaitWalk();
	}

	/// <summary>分岐を外した: 戻された先のマスから続ける</summary>
	void RewardEventUpdateEnd()
	{
		m_Step = EStep.eNext;
	}

	/// <summary>分岐を当てた: 進んだ先のマスから続ける</summary>
	void RewardBranch( MissionReward reward )
	{
		m_Step = EStep.eNext;
	}

	void JunctionSuccess()
	{
		m_UIMng.Btn3DMng.ResetSelect();
	}

	/// <summary>ミッションのクリア条件を満たした</summary>
	void RewardLastEventSuccess()
	{
		m_DirMng.EventClear();
		// チュートリアルではダンジョン踏破の段階へ進めてから戻る
		m_Step = EStep.eConnect;
		TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eDungeonClear, () => End( Define.EScene.eHome ) );
	}

	/// <summary>戦闘へ移る</summary>
	void RewardJumpSceneBattle( MissionReward reward )
	{
		MissionData data = ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
		data.BattleQuestID = GameMng.Inst.MissionInfo.QuestInfo.ID;
		data.IsReturnedBattle = false;
		// The quest ID and return flag are written to local game data before the battle scene is
		// requested.
		ZALDENEXApp.SharedInstance.LocalData.WriteToGameData();
		GameMng.Inst.MissionInfo.isBattle = true;
		AppMng.Inst.SetNextScene( Define.EScene.eCardBattle );
		// Disabling stops Update from acting on this scene after the change is requested.
		enabled = false;
	}
}
