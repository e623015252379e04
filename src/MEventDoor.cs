/*
 * Runs a door encounter as a step machine that UpdateEvent drives. Unless the room is already
 * done, Init sets up door buttons on the side given by Room_Dir. Wait treats any button except
 * walk as entering: it pushes the room to the event manager, after which the camera turns and the
 * screen fades out. Walking past checks HP and ends the event. After the fade, the room type
 * decides between opening an event stage over the room background and ending. Closing the stage
 * fades out, removes the background and fades back in before the event ends.
 */
using UnityEngine;

/// <summary>フィールド(扉)のイベント管理クラス</summary>
public class MEventDoor : MEventBase
{
	private enum EStep {
		eWait,			//!< 待機中
		eWaitRot,
		eCheckEvent,
		eRoom_Event,
		eRoom_Event_Close,
		eEnd,			//!< エンド
	}

	private MissionFieldMng		FieldMng { get; set; }

	private EStep				m_Step;
	/// <summary>イベント起動中か</summary>
	private bool				m_bEvent;

	public MEventDoor( MissionFloorArea area, MissionFieldMng fieldMng ) : base( area )
	{
		FieldMng		= fieldMng;
	}

	protected override void Init()
	{
		if ( Floor.IsRoomDone ) {
			this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			return;
		}

		bool		isLeft	= false;
		// Only the three left variants select the left door; every other direction falls to the
		// right.
		switch ( Floor.Room_Dir ) {
		case MissionFloorArea.ERoomDir.eLeft:
		case MissionFloorArea.ERoomDir.eLeftMark1:
		case MissionFloorArea.ERoomDir.eLeftMark2:
			isLeft = true;
			break;
		}

		this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, isLeft ? MUI3DBtnMng.EDir.eDoorL : MUI3DBtnMng.EDir.eDoorR, GetBtnOptionFromFloor() );
	}

	protected override void UpdateEvent()
	{
		switch ( m_Step ) {
		case EStep.eWait:
			Wait();
			break;
		case EStep.eWaitRot:
			// An error reported by the event manager after PushRoom clears the selection and
			// returns to choosing.
			if ( EventMng.isError ) {
				this.UIMng.Btn3DMng.ResetSelect();
				SetStep( EStep.eWait );
				break;
			}

			WaitRotationAnim();
			break;
		case EStep.eCheckEvent:
			CheckEvent();
			break;
		case EStep.eRoom_Event:
			RoomEvent();
			break;
		case EStep.eRoom_Event_Close:
			RoomEventClose();
			break;
		case EStep.eEnd:
		default:
			SetFaseEnd();
			break;
		}
	}

	public override void MissionSuccess( SceneMission scene )
	{
		switch ( Floor.Room_Type ) {
		case MissionFloorArea.ERoomType.eClearEvent:
			// Only clear-event rooms whose clear type is eEvent and which the manager reports
			// cleared get RewardLastEventSuccess; every other case falls through to
			// RewardRoomEventEnd.
			if( Floor.Room_ClearEvent_Type != MissionFloorArea.ERoomClearEventType.eEvent ) { break; }

			if ( EventMng.IsClearRoomEvent( Floor ) ) {
				scene.SendMessage( "RewardLastEventSuccess" );
				return;
			}
			break;
		case MissionFloorArea.ERoomType.eEvent:
		case MissionFloorArea.ERoomType.eCamp:
		case MissionFloorArea.ERoomType.eShortCut:
			break;
		}
		 
		scene.SendMessage( "RewardRoomEventEnd" );
	}

	public override void MissionFailed( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomThrough" );
	}

	/// <summary>入力待ち</summary>
	void			Wait()
	{
		// The footer is enabled on every waiting tick, before input is checked.
		this.UIMng.SetEnableFooter( true, -1 );
		// 操作可能？
		if ( this.UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {
			return;
		}

		// Any pressed button other than eWalk counts as entering the door.
		isSuccess	= ( this.UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk );

		// 正解側か？
		if ( isSuccess ) {
			// イベント進行開始
			EventMng.PushRoom();
			SetStep( EStep.eWaitRot );
		}
		else {
			// プレイヤーのHP足りるかどうか
			if ( !IsWalkHP() ) {
				// With too little HP, recovery opens and Init restores the door buttons, while the
				// step stays at eWait.
				UIHeader.SharedInstance.DidTapRecover();
				this.UIMng.Btn3DMng.SetEnable( false );
				Init();
				return;
			}
			this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
			this.UIMng.Btn3DMng.SetEnable( false );
			this.UIMng.SetEnableFooter( false, -1 );
			SetStep( EStep.eEnd );
		}
	}

	/// <summary>回転待ち</summary>
	void			WaitRotationAnim()
	{
		// 選択値別処理
		switch ( this.UIMng.Btn3DMng.PressBtn ) {
		case MUI3DBtnMng.EBtnType.eDoorL:
			FieldMng.CameraCtrl.SetAngleL( 1.0f );
			break;
		case MUI3DBtnMng.EBtnType.eDoorR:
			FieldMng.CameraCtrl.SetAngleR( 1.0f );
			break;
		}

		this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
		this.UIMng.Btn3DMng.SetEnable( false );
		this.UIMng.SetEnableFooter( false, -1 );
		FadeOut( FADE_TIME_SLOW );
		SetStep( EStep.eCheckEvent );
	}

	void CheckEvent()
	{
		// フェードが終了しているか？
		if ( !IsFadeEnd() ) {
			return;
		}
		FieldMng.CameraCtrl.SetDefaultAngle();

		// default comes first but matches only room types not listed, eShortCut among them; those
		// and eCamp end, while eEvent and eClearEvent open a room event.
		switch ( Floor.Room_Type ) {
		default:
			// イベント終了
			SetStep( EStep.eEnd );
			break;
		case MissionFloorArea.ERoomType.eEvent:
			InitRoomEvent();
			SetStep( EStep.eRoom_Event );
			break;
		case MissionFloorArea.ERoomType.eCamp:
			SetStep( EStep.eEnd ); 
			break;
		case MissionFloorArea.ERoomType.eClearEvent:
			InitRoomEvent();
			SetStep( EStep.eRoom_Event );
			break;
		}

		// The fade-in runs for every room type, including those that end straight away.
		FadeIn( FADE_TIME_SLOW );
	}

	/// <summary>部屋イベント開始処理</summary>
	void		InitRoomEvent()
	{
		this.UIMng.RoomBGMng.DispArea();
		m_bEvent		= true;
	}

	/// <summary>部屋イベント</summary>
	void		RoomEvent()
	{
		if ( !IsFadeEnd() ) {
			return;
		}

		if ( m_bEvent ) {
			if ( Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent ) {
				// Clear-event rooms use their clear-event id, and the other event rooms use
				// Room_Event_EventID.
				this.UIMng.EventStage.Open( Floor.Room_ClearEvent_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			} else {
				this.UIMng.EventStage.Open( Floor.Room_Event_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
			}
			SetFormatTextHuntFever();
			m_bEvent	= false;
			return;
		}
		
		if ( this.UIMng.EventStage.IsClose() ) {
			// EventClose invokes this callback before returning, so the step change and fade-out
			// happen on this tick.
			EventClose( delegate {
					SetStep( EStep.eRoom_Event_Close );
					FadeOut( FADE_TIME_SLOW );
			});
		}
		
	}

	void		RoomEventClose()
	{
		if ( !IsFadeEnd() ) {
			return;
		}
		// The background is removed while the screen is faded out, and the screen then fades back
		// in.
		this.UIMng.RoomBGMng.Undisp();

		FadeIn( FADE_TIME_SLOW );
		SetStep( EStep.eEnd );
	}

	void		SetStep( EStep step )
	{
		m_Step = step;
	}
}
