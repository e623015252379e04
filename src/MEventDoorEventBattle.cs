/*
 * Runs a door room whose battle leads into a story event, with the door, camera and fade flow of
 * the battle door but no encounter animation. Init uses the first room record and the mission
 * floor state to tell a passed, untouched or re-entered room apart. UpdateEvent then runs one
 * handler per frame after any fade ends. After the door fade, StepAppear opens the room's event
 * stage and the event ends when it closes. SetBattleEvent can route a post-battle story event
 * through StepEvent and StepEventEnd.
 */
using UnityEngine;
using ZALDENEX.Net;
using ZALDENEX.Common;

public class MEventDoorEventBattle : MEventBase
{
	//--------------------
	private enum EStep
	{
		eWait,
		eWaitRot,
		eCheckEvent,
		eAppear,
		eAppearWait,
		eEvent,
		eEventEnd,
		eEnd,
	}
	private EStep m_Step;
	private bool  m_bEvent;

	//--------------------
	public MUIEffectMng EffectMng { get; private set; }
	public SceneMission Scene { get; private set; }
	private MissionFieldMng FieldMng { get; set; }

	//--------------------
	public MEventDoorEventBattle( MissionFloorArea area, MUIEffectMng effect, SceneMission scene )
			: base( area )
	{
		EffectMng = effect;
		Scene = scene;
		FieldMng = scene.FieldMng;
	}

	//--------------------
	protected override void Init()
	{
		bool Left = false;
		switch( Floor.Room_Dir )
		{
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				Left = true;
				break;
		}

		RocMissionRoom	room;
		// Index 0 is read directly, so RoomList must hold at least one record here.
		room = Floor.RoomList[ 0 ];
		// State 2 or a recorded last floor counts as passed; eEnd is set before
		// SetBattleEvent(true) so a post-win story event can replace it.
		if( room.State == 2
		|| GameMng.Inst.MissionInfo.FloorMng.LastFloor != null )
		{
			// 直前が戦闘で踏破済み
			EventMng.SetReturnedBattle();
			isSuccess = true;		

			UIMng.SetEnableFooter( false );
				UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
				UIMng.Btn3DMng.SetEnable( false );
			SetStep( EStep.eEnd );
			SetBattleEvent( true );
			return;
		}
		// A zero count means no battle yet: show the door and wait for a press.
		if( room.Count == 0 )
		{
			// 戦闘はしていない
			m_Step = EStep.eWait;
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			return;
		}

		// バトルから戻ってきた時
		UIMng.SetEnableFooter( false );

		// A recorded last battle floor here means the battle was left; a reward with Energy 5 goes
		// to the scene as RewardSubPlayerEnergy and the loss dialog opens.
		if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null )
		{
			// 戦闘回避
			SceneMission.MissionReward		reward = new SceneMission.MissionReward();
			reward.Energy = 5;
			Scene.SendMessage( "RewardSubPlayerEnergy", reward );

            //戦闘を放棄したダイアログを開く
            MEWndLose.Open(Floor, () =>
            {
            });
		}

		// Cleared whether or not the branch above ran.
		ClearnBackupBattleFloor();	//戦闘終了部屋記録を削除

		// Returns to the door prompt; SetBattleEvent(false) may replace eWait with a post-loss
		// story event.
		GameMng.Inst.MissionInfo.isBattle = false;
		m_Step = EStep.eWait;
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );

		SetBattleEvent( false );
	}

	protected override void UpdateEvent()
	{
		if( !IsFadeEnd() )
		{
			return;
		}
		switch( m_Step )
		{
			case EStep.eWait: StepWait(); break;
			case EStep.eWaitRot: 
				// On a room push error the header and footer resume updating, the selection resets
				// and the state waits for a new press.
				if (EventMng.isError)
				{
					UIHeader.SharedInstance.isUpdate = true;
					UIFooter.SharedInstance.isUpdate = true;

					UIMng.Btn3DMng.ResetSelect();

					SetStep( EStep.eWait ); 
				}
				else
				{
					StepWaitRotationAnim();
				} break;
			case EStep.eCheckEvent: StepCheckEvent(); break;
			case EStep.eAppear: StepAppear(); break;
			case EStep.eAppearWait: StepAppearWait(); break;
			case EStep.eEvent: StepEvent(); break;
			case EStep.eEventEnd: StepEventEnd(); break;
			case EStep.eEnd: SetFaseEnd(); break;
		}
	}

	// 報酬を受け取って終わる
	public override void MissionSuccess( SceneMission scene )
	{
		// Without a return from battle, success means the door was taken, so the scene jumps to
		// battle with an empty reward.
		if( !EventMng.IsReturnedBattle() )
		{
			// 戦闘を回避して終了
			scene.SendMessage( "RewardJumpSceneBattle", new SceneMission.MissionReward() );
			return;
		}

		UIMng.SetEnableFooter( true );

		// Event-battle rooms get RewardLastEventSuccess only when the room battle is cleared;
		// clear-event rooms of battle or event type always get RewardRoomEventEnd, and
		// eEventBattle ones depend on IsClearRoomEvent. Other room types send nothing but still
		// reset the mission battle.
		switch( Floor.Room_Type )
		{
			case MissionFloorArea.ERoomType.eEventBattle:
				// 戦闘発生部屋
				if( EventMng.IsClearBattleInRoom( Floor ) )
				{
					scene.SendMessage( "RewardLastEventSuccess" );
				}
				else
				{
					scene.SendMessage( "RewardRoomEventEnd" );
				}
				break;
			case MissionFloorArea.ERoomType.eClearEvent:
				// クリアイベント発生部屋
				switch( Floor.Room_ClearEvent_Type )
				{
					case MissionFloorArea.ERoomClearEventType.eBattle:
					case MissionFloorArea.ERoomClearEventType.eEvent:
						// クリア判定発生部屋
						scene.SendMessage( "RewardRoomEventEnd" );
						break;
					case MissionFloorArea.ERoomClearEventType.eEventBattle:
						// クリアイベント発生部屋
						if( EventMng.IsClearRoomEvent( Floor ) )
						{
							scene.SendMessage( "RewardLastEventSuccess" );
						}
						else
						{
							scene.SendMessage( "RewardRoomEventEnd" );
						}
						break;
				}
				break;
		}

		EventMng.ResetMissionBattle();
	}
	public override void MissionFailed( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomThrough" );
	}

	//--------------------
	private void SetStep( EStep step )
	{
		m_Step = step;
	}
	/// <summary>
	/// Acts only with a last battle floor recorded; runs the story event after any result, only
	/// after a loss or only after a win, replacing the caller's step with eEvent.
	/// </summary>
	private void SetBattleEvent( bool bWin )
	{
		if(	GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor == null )
		{
			return;
		}

		switch( Floor.Room_Battle_EnemyEventType )
		{
			case MissionFloorArea.ERoomEnemyEvent.eAfterBattle:
				UIMng.RoomBGMng.DispArea();
				SetStep( EStep.eEvent );
				UIMng.Btn3DMng.SetEnable( false );
				break;		
			case MissionFloorArea.ERoomEnemyEvent.eAfterBattleLose:
				if( !bWin )
				{
					UIMng.RoomBGMng.DispArea();
					SetStep( EStep.eEvent );
					UIMng.Btn3DMng.SetEnable( false );
				}
				break;		
			case MissionFloorArea.ERoomEnemyEvent.eAfterBattleWin:
				if( bWin )
				{
					UIMng.RoomBGMng.DispArea();
					SetStep( EStep.eEvent );
					UIMng.Btn3DMng.SetEnable( false );
				}
				break;		
			default:
				break;		
		}
	}

	/// <summary>
	/// Any press but eWalk enters the room and pauses header and footer updates; if IsWalkHP fails
	/// when walking, recovery is triggered and Init re-runs.
	/// </summary>
	private void StepWait()
	{
		UIMng.SetEnableFooter( true );

		// 押されるまで待つ
		if( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax )
		{
			return;
		}

		isSuccess = !UIMng.Btn3DMng.PressBtn.Equals( MUI3DBtnMng.EBtnType.eWalk );
		if (isSuccess)
		{
			// ボタンに対応したロビーへの遷移
			SetStep( EStep.eWaitRot );
			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;
			EventMng.PushRoom();
		}
		else
		{
			if( !IsWalkHP() )
			{
				UIHeader.SharedInstance.DidTapRecover();
				UIMng.Btn3DMng.SetEnable( false );
				Init();
				return;
			}
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
			UIMng.Btn3DMng.SetEnable( false );
			UIMng.SetEnableFooter( false );
			SetStep( EStep.eEnd );
		}
	}
	/// <summary>
	/// One-frame step: turns the camera toward the pressed door, hides buttons and footer and
	/// starts a 1-second fade-out; eCheckEvent waits for it to finish.
	/// </summary>
	private void StepWaitRotationAnim()
	{
		// 回転アニメ待機
		switch( UIMng.Btn3DMng.PressBtn )
		{
			case MUI3DBtnMng.EBtnType.eDoorL:
				FieldMng.CameraCtrl.SetAngleL(1.0f);
				break;
			case MUI3DBtnMng.EBtnType.eDoorR:
				FieldMng.CameraCtrl.SetAngleR(1.0f);
				break;
		}
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.SetEnableFooter( false );

		FadeOut(1.0f);

		SetStep( EStep.eCheckEvent );
	}
	/// <summary>
	/// Runs behind the fade: shows the room, resets the camera, fades in and records this floor as
	/// the battle return point.
	/// </summary>
	private void StepCheckEvent()
	{
		UIMng.RoomBGMng.DispArea();
		FieldMng.CameraCtrl.SetDefaultAngle();

		FadeIn(1.0f);

		SetStep( EStep.eAppear );

		//戦闘終了地点の部屋を保持
		SetBackupFloor();
	}
	/// <summary>
	/// Waits for the fade-in, then opens the stage once, clear-event rooms using their clear-event
	/// ID, and moves to eAppearWait so it is not reopened.
	/// </summary>
	private void StepAppear()
	{
		if( !IsFadeEnd() )
		{
			return;
		}

		switch( Floor.Room_Type )
		{
			case MissionFloorArea.ERoomType.eClearEvent:
				UIMng.EventStage.Open( Floor.Room_ClearEvent_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
				break;
			default:
				UIMng.EventStage.Open( Floor.Room_Event_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
				break;
		}

		SetFormatTextHuntFever();
		SetStep( EStep.eAppearWait );
	}
	private void StepAppearWait()
	{
		if( UIMng.EventStage.IsClose() )
		{
			// EventClose's callback ends the event once the stage has closed.
			EventClose( () => { SetStep( EStep.eEnd ); } );
		}
	}
	/// <summary>
	/// The first call opens the enemy story event; later calls wait for it to close, then fade out
	/// and move to eEventEnd.
	/// </summary>
	private void StepEvent()
	{
		if( !m_bEvent )
		{
            UIMng.EventStage.Open(Floor.Room_Battle_EnemyEventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
            
			m_bEvent = true;
			return;
		}

		if( UIMng.EventStage.IsClose() )
		{
			EventClose( () => 
			{ 
				FadeOut(1.0f);
				SetStep( EStep.eEventEnd ); 
			} );
		}
	}
	/// <summary>
	/// A card battle win ends at once. Otherwise a cleared mission state shows the door again,
	/// while an uncleared one passes the room and marks the return from battle.
	/// </summary>
	private void StepEventEnd()
	{
		FadeIn(1.0f);
		UIMng.RoomBGMng.Undisp();
		
		ClearnBackupBattleFloor();	//戦闘終了部屋記録を削除

		// カードが出たイベントならクリア判定につなげる
		if( GameMng.Inst.CurrentCardBattleWin )
		{
			SetStep( EStep.eEnd );
			return;
		}

		bool	Left = false;
		switch( Floor.Room_Dir )
		{
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				Left = true;
				break;
		}
		if( IsEventClear() )
		{
			SetStep( EStep.eWait );
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
		}
		else
		{
			// バトルのイベント発生部屋の場合、自動で踏破
			isSuccess = true;
			EventMng.SetReturnedBattle();
			UIMng.SetEnableFooter( false );
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
			UIMng.Btn3DMng.SetEnable( false );
			SetStep( EStep.eEnd );
		}
	}

	private bool IsEventClear()
	{
		return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
	}
}
