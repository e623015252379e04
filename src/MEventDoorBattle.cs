/*
 * Runs a door room that can start a battle, as a state machine advanced once per frame. Init reads
 * the first room record and the mission floor state to decide whether the room is already passed,
 * untouched, or being re-entered after a battle. UpdateEvent then runs the handler for m_Step once
 * any fade and enemy animation load have finished. Choosing a door pushes the room, turns the
 * camera, fades out and plays the encounter animation until it ends or is skipped, while walking
 * past ends the event. SetBattleEvent can insert a post-battle story event, and MissionSuccess or
 * MissionFailed choose the reward message the scene receives.
 */
using UnityEngine;
using ZALDENEX.Net;
using ZALDENEX.Common;

public class MEventDoorBattle : MEventBase
{
	//--------------------
	private enum EStep
	{
		eWait,
		eWaitRot,
		eCheckEvent,
		eAppear,
		eEvent,
		eEventEnd,
		eEnd,
	}
	/// <summary>
	/// Current state; UpdateEvent runs one handler for it per frame, and handlers move it on
	/// through SetStep.
	/// </summary>
	private EStep m_Step;
	/// <summary>
	/// Set once StepEvent has opened the event stage, so later frames only poll for it closing
	/// instead of opening it again.
	/// </summary>
	private bool  m_bEvent;
	/// <summary>
	/// Assigned from Floor.IsWeakRoom only at the end of Init's returned-from-battle path; every
	/// early return leaves it false, and StepCheckEvent shows the weak-battle UI when it is set.
	/// </summary>
	private bool m_isWeak;
	/// <summary>
	/// Tracks the cursor pushed in the eWaitRot branch so that eEnd pops it and clears the flag.
	/// </summary>
	private bool isPushCursor;

	//--------------------
	public MUIEffectMng EffectMng { get; private set; }
	public SceneMission Scene { get; private set; }
	private MissionFieldMng FieldMng { get; set; }

	//--------------------
	public MEventDoorBattle( MissionFloorArea area, MUIEffectMng effect, SceneMission scene )
			: base( area )
	{
		EffectMng = effect;
		Scene = scene;
		FieldMng = scene.FieldMng;
	}

	//--------------------
	protected override void Init()
	{
		// Any of the three left-hand directions gives a left door button; every other direction
		// falls through to the right.
		bool Left = false;
		switch( Floor.Room_Dir )
		{
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				Left = true;
				break;
		}
		// With no room records there is nothing at index 0 to read, so the event ends at once as
		// unsuccessful.
		if( Floor.RoomList.Length == 0 )
		{
			// 道の情報が取得できなかった時は終了させる
			isSuccess = false;
			SetStep( EStep.eEnd );
			return;
		}

		RocMissionRoom	room;
		room = Floor.RoomList[ 0 ];
		// State 2 or any recorded last floor counts as passed. eEnd is set before
		// SetBattleEvent(true), so a post-win story event can replace it.
		if( room.State == 2
		|| GameMng.Inst.MissionInfo.FloorMng.LastFloor != null )
		{
			// 直前が戦闘で踏破済み
			isSuccess = true;
			EventMng.SetReturnedBattle();

			UIMng.SetEnableFooter( false );
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
			UIMng.Btn3DMng.SetEnable( false );
			SetStep( EStep.eEnd );
			SetBattleEvent( true );
			return;
		}
		// A zero count means no battle has been fought here yet, so the door button is shown and
		// the state waits for a press.
		if( room.Count == 0 )
		{
			// 戦闘はしていない
			m_Step = EStep.eWait;
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			return;
		}

		// バトルから戻ってきた時
		UIMng.SetEnableFooter( false );

		// A last battle floor still recorded here means the battle was left; a reward carrying
		// Energy 5 goes to the scene as RewardSubPlayerEnergy, the backup floor is cleared and the
		// loss dialog opens.
		if( GameMng.Inst.MissionInfo.FloorMng.LastBattleFloor != null )
		{
			// 戦闘回避
			SceneMission.MissionReward		reward = new SceneMission.MissionReward();
			reward.Energy = 5;
			Scene.SendMessage( "RewardSubPlayerEnergy", reward );
			ClearnBackupBattleFloor();

            //戦闘を放棄したダイアログを開く
            MEWndLose.Open(Floor, () =>
            {
            });
		}

		// Returns to the door prompt so the room can be tried again; SetBattleEvent(false) may
		// then replace eWait with a post-loss story event.
		GameMng.Inst.MissionInfo.isBattle = false;
		m_Step = EStep.eWait;
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );

		SetBattleEvent( false );

		m_isWeak = Floor.IsWeakRoom;
	}

	protected override void UpdateEvent()
	{
		// Nothing advances while a fade runs or the enemy animation is still loading, so each step
		// handler can assume the previous fade has finished.
		if( !IsFadeEnd() )
		{
			return;
		}
		if( EffectMng.Dir3DMng.EnmAnimMng.isLoad ) { return; }
		switch( m_Step )
		{
			case EStep.eWait: StepWait(); break;
			// On a room push error the header and footer resume updating, the selection is reset
			// and the state goes back to waiting; otherwise the cursor is pushed and the rotation
			// step runs in the same frame.
			case EStep.eWaitRot:
				if (EventMng.isError)
				{
					SetStep( EStep.eWait );
					UIHeader.SharedInstance.isUpdate = true;
					UIFooter.SharedInstance.isUpdate = true;

					UIMng.Btn3DMng.ResetSelect();
					break;
				}
				else
				{
					PSP2KeyInput.PushCurrentCursor();
					isPushCursor = true;	
					StepWaitRotationAnim();
				} break;
			case EStep.eCheckEvent: StepCheckEvent(); break;
			case EStep.eAppear: StepAppear(); break;
			case EStep.eEvent: StepEvent(); break;
			case EStep.eEventEnd: StepEventEnd(); break;
			// eEnd is revisited every frame; SetFaseEnd is called each time, while the flag makes
			// the cursor pop happen once.
			case EStep.eEnd: 
				SetFaseEnd(); 
				if (isPushCursor) {
					PSP2KeyInput.PopCurrentCursor();
					isPushCursor = false;
				}
				break;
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

		// Room type 0 checks its battle, clear-event rooms check their room event; cleared rooms
		// get RewardLastEventSuccess and others RewardRoomEventEnd. Any other type sends nothing
		// but still resets the mission battle.
		if( (int)Floor.Room_Type == 0 )
		{
			if( EventMng.IsClearBattleInRoom( Floor ) )
			{
				scene.SendMessage( "RewardLastEventSuccess" );
			}
			else
			{
				scene.SendMessage( "RewardRoomEventEnd" );
			}
		}
		else if( Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent )
		{
			if( EventMng.IsClearRoomEvent( Floor ) )
			{
				scene.SendMessage( "RewardLastEventSuccess" );
			}
			else
			{
				scene.SendMessage( "RewardRoomEventEnd" );
			}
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
	/// Acts only when a last battle floor is recorded. The enemy event type runs the story event
	/// after any result, only after a loss, or only after a win; when it runs, the background is
	/// shown, buttons are disabled and eEvent replaces the caller's step. Example: eAfterBattleWin
	/// with bWin false leaves the step unchanged.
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
			// Header and footer updates stay paused from here; in this class only the error branch
			// in UpdateEvent turns them back on.
			UIHeader.SharedInstance.isUpdate = false;
			UIFooter.SharedInstance.isUpdate = false;
			EventMng.PushRoom();
		}
		else
		{
			// If IsWalkHP fails, the recovery tap is triggered and Init re-runs to rebuild the
			// door prompt before waiting again.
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
	/// One-frame step: turns the camera toward the pressed door over 1 second, hides buttons and
	/// footer, starts a 1-second fade-out and the encounter animation, then eCheckEvent waits for
	/// the fade to finish.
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
		// Clear-event rooms take the clear-event silhouette and other rooms the battle silhouette,
		// cast to an enemy type.
		if (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent) {
			EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount((M3DEnemyDefine.EEnemyType)Floor.Room_ClearEvent_EnemySilhouette);
		} else {
			EffectMng.Dir3DMng.EnmAnimMng.PlayDoorEncount((M3DEnemyDefine.EEnemyType)Floor.Room_Battle_EnemySilhouette);
		}
	}
	/// <summary>
	/// Runs behind the fade: shows the room, resets the camera, lets the animation play with the
	/// matching enemy sound, fades back in, offers the battle skip and records this floor as the
	/// battle return point.
	/// </summary>
	private void StepCheckEvent()
	{
		UIMng.RoomBGMng.DispArea();
		FieldMng.CameraCtrl.SetDefaultAngle();

		// 特殊イベント確認
		if (m_isWeak)
		{
			UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eBattle_Weak);
		}
		EffectMng.Dir3DMng.EnmAnimMng.SetEnablePlay();
		if (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent) {
			PlayEnemySe((M3DEnemyDefine.EEnemyType)(Floor.Room_ClearEvent_EnemySilhouette));
		} else {
			PlayEnemySe((M3DEnemyDefine.EEnemyType)(Floor.Room_Battle_EnemySilhouette));
		}

		FadeIn(1.0f);

		SetStep( EStep.eAppear );
		Disp_SkipBattle();

		//戦闘終了地点の部屋を保持
		SetBackupFloor();
	}
	private void StepAppear()
	{
		if (!IsFadeEnd())
		{
			return;
		}
		// A scene jump from the animation, a tap or the circle button all set the skip flag before
		// ending.
		if (EffectMng.Dir3DMng.EnmAnimMng.isSceneJump 
		|| AppMng.Inst.InputMng.IsDown()
		|| PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.CIRCLE))
		{	
			SetBattleSkipFlag();

			SetStep( EStep.eEnd );
		}
	}
	/// <summary>
	/// The first call opens the enemy story event with automatic close; later calls wait for the
	/// stage to close, then EventClose's callback fades out and moves to eEventEnd.
	/// </summary>
	private void StepEvent()
	{
		if( !m_bEvent )
		{
            UIMng.EventStage.Open(Floor.Room_Battle_EnemyEventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
			SetFormatTextHuntFever();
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
	private void StepEventEnd()
	{
		FadeIn(1.0f);
		UIMng.RoomBGMng.Undisp();				

		//戦闘終了部屋記録を削除
		ClearnBackupBattleFloor();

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
		if( !IsEventClear() )
		{
			SetStep( EStep.eWait );
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
			return;
		}

		isSuccess = true;
		EventMng.SetReturnedBattle();

		UIMng.SetEnableFooter( false );
		UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
		UIMng.Btn3DMng.SetEnable( false );
		SetStep( EStep.eEnd );
	}

	private bool IsEventClear()
	{
		return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
	}
}
