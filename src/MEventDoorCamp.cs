/*
 * Runs a camp door room. Init shows a door button unless the room is already done, and UpdateEvent
 * runs one handler per frame once any fade has ended. A door press pushes the room, turns the
 * camera and fades out. CheckEvent then shows the camp or ends at once for a shortcut room. The
 * camp path shows a system message, fades out and in, and waits for the player to confirm a window
 * before fading to the end.
 */
using UnityEngine;
using ZALDENEX.Net;
using ZALDENEX.Common;

public class MEventDoorCamp : MEventBase
{
	//--------------------
	private enum EStep
	{
		eWait,
		eConnect,
		eCheckEvent,

		//--------------------
		eRoom_Camp,
		eRoom_Fade,
		eRoom_FadeAwake,
		eRoom_CampWait,
		eRoom_CampAgree,
		eRoom_CampEnd,


		//--------------------
		eEnd,
	}
	/// <summary>
	/// Dispatched every frame by UpdateEvent; eRoom_CampAgree does nothing, and only the confirm
	/// window's callback moves it on.
	/// </summary>
	private EStep m_Step;

	//--------------------
	private	MissionFieldMng		FieldMng { get; set; }

	//--------------------
	public MEventDoorCamp( MissionFloorArea area, MissionFieldMng fieldMng )
			: base( area )
	{
		FieldMng = fieldMng;
	}

	//--------------------
	protected override void Init()
	{
		// A room already done shows no door button.
		if( Floor.IsRoomDone )
		{
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone );
		}
		else
		{
			bool	Left = false;
			switch( Floor.Room_Dir )
			{
				case MissionFloorArea.ERoomDir.eLeft:
				case MissionFloorArea.ERoomDir.eLeftMark1:
				case MissionFloorArea.ERoomDir.eLeftMark2:
					Left = true;
					break;
			}
			UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eDoor, Left ? MUI3DBtnMng.EDir.eL : MUI3DBtnMng.EDir.eR, GetBtnOptionFromFloor() );
		}
	}

	protected override void UpdateEvent()
	{
		if( !IsFadeEnd() )
		{
			return;
		}
		switch( m_Step )
		{
			case EStep.eWait: Wait(); break;
			case EStep.eConnect: 
				// On a room push error only the header resumes updating, since Wait never pauses
				// the footer, and the state goes back to waiting for a press.
				if (EventMng.isError)
				{
					UIHeader.SharedInstance.isUpdate = true;

					SetStep( EStep.eWait );
					UIMng.Btn3DMng.ResetSelect();
				}
				else
				{
					WaitConnect(); 
				} break;
			case EStep.eCheckEvent: CheckEvent(); break;

			case EStep.eRoom_Camp: RoomCamp(); break;
			case EStep.eRoom_Fade: RoomCampFade(); break;
			case EStep.eRoom_FadeAwake: RoomCampFadeAwake(); break;
			case EStep.eRoom_CampWait: RoomCampWait(); break;
			case EStep.eRoom_CampAgree: break;
			case EStep.eRoom_CampEnd: RoomCampEnd(); break;

			// eEnd and any unlisted step both end the phase, again on every frame.
			case EStep.eEnd: 
			default: SetFaseEnd(); break;
		}
	}

	// 報酬を受け取って終わる
	public override void MissionSuccess( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomEventEnd" );
	}
	public override void MissionFailed( SceneMission scene )
	{
		scene.SendMessage( "RewardRoomThrough" );
	}

	//--------------------
	private void Wait()
	{
		UIMng.SetEnableFooter( true );

		// 押されるまで待つ
		if( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax )
		{
			return;
		}

		// Any press other than eWalk enters the camp; eMax above stands for no press.
		isSuccess = !UIMng.Btn3DMng.PressBtn.Equals( MUI3DBtnMng.EBtnType.eWalk );
		if (isSuccess)
		{
			// ボタンに対応したロビーへの遷移
			UIHeader.SharedInstance.isUpdate = false;
			SetStep( EStep.eConnect );
			EventMng.PushRoom();
		}
		else
		{
			// If IsWalkHP fails, the recovery tap is triggered and Init re-runs to rebuild the
			// door prompt.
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
	/// starts a 1-second fade-out; CheckEvent runs only after it ends.
	/// </summary>
	private void WaitConnect()
	{
		// ボタン回転アニメ確認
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
	private void CheckEvent()
	{
		FieldMng.CameraCtrl.SetDefaultAngle();

		// 出現したのは何の部屋？
		switch( Floor.Room_Type )
		{
			case MissionFloorArea.ERoomType.eCamp:
			default:
				UIMng.RoomBGMng.DispArea();
				UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eCamp );
				SetStep( EStep.eRoom_Camp );
				break;
			case MissionFloorArea.ERoomType.eShortCut:
				SetStep( EStep.eEnd );
				break;
		}

		FadeIn(1.0f);
	}

	// ラグナキャンプ
	private void RoomCamp()
	{
		UIMng.WndMng.SysWnd.Disp("MISSION_ROOMEVENT_CAMP_MESSAGE_00");
		SetStep( EStep.eRoom_Fade );
	}
	private void RoomCampFade()
	{
		// Proceeds once the system window reports it is shown, then fades out over 0.5 seconds;
		// the next step resumes header updates and fades back in.
		if( !UIMng.WndMng.SysWnd.IsDisp() )
		{
			return;
		}
		FadeOut( 0.5f );

		SetStep( EStep.eRoom_FadeAwake );
	}
	private void RoomCampFadeAwake()
	{
		UIHeader.SharedInstance.isUpdate = true;
		FadeIn( 0.5f );

		SetStep( EStep.eRoom_CampWait );
	}
	private void RoomCampWait()
	{
		// Opens the window once and parks in eRoom_CampAgree. Its DidEnter callback disposes it,
		// fades out over 1 second and moves to eRoom_CampEnd, which hides the event UI and
		// background and fades in.
		MUIWnd wnd = MUIWnd.Open(Localization.Localize("MISSION_ROOMEVENT_CAMP_MESSAGE_01"));
		wnd.DidEnter = () => {
			wnd.Dispose();
			FadeOut( 1.0f );
			SetStep( EStep.eRoom_CampEnd );
		};
		UIHeader.SharedInstance.isUpdate = true;
		UIFooter.SharedInstance.isUpdate = true;
		SetStep( EStep.eRoom_CampAgree );
	}
	private void RoomCampEnd()
	{
		UIMng.EventUIMng.Undisp();
		UIMng.RoomBGMng.Undisp();

		FadeIn( 1.0f );

		SetStep( EStep.eEnd );
	}

	private void SetStep( EStep step )
	{
		m_Step = step;
	}
}
