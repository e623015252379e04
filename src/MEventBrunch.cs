/*
 * Runs a left/right junction as a step machine that UpdateEvent drives each tick. Wait polls the
 * coin button and the 3D junction buttons. A coin tap, given at least 10 GP, goes through
 * TossConnect and a coin animation that either reinitialises the choice or shows a failure window.
 * A direction choice records isSuccess and the chosen side, then sends two chained requests whose
 * final callback turns the camera and advances to the fade. After the fade-out the next floor is
 * loaded, the field is restarted, and the direction manager is awaited before the phase ends.
 */
using UnityEngine;

/// <summary>フィールド(分岐路)のイベント管理クラス</summary>
public class MEventBrunch : MEventBase
{
	/// <summary>ステップ値</summary>
	enum EStep {
		eWait,			//!< 待機中
		eSetFade,
		eCheckFadeOut,	//!< フェードアウト
		eSuccess,		//!< 正解！
		eSuccessDir,
		eSuccessEnd,
		eFaild,			//!< ハズレ
		eTossConnect,
		eTossWait,
		eTassFailed,	//!< コイントス失敗者終了
		eEnd,			//!< エンド
	}

	enum EFaildStep {
		eInit,
		eDispWnd,
		eWait,
		eReset,
		eEnd,
	}

	MissionFieldMng				m_FieldMng;
	MUIDirection3DCoin			m_Coin;
	MUIDirectionMng				m_DirMng;
	EStep						m_Step;
	/// <summary>
	/// The coin option is allowed only until the first toss: TossConnect clears this flag, and
	/// later Init calls then hide the coin option.
	/// </summary>
	bool						m_isCoin = true;

	public MEventBrunch( MissionFloorArea area, MissionFieldMng fieldMng, MUIEffectMng effectMng, MUIDirectionMng dirMng,SceneMission scene ) : base( area )
	{
		m_FieldMng		= fieldMng;
		m_DirMng		= dirMng;
		// Only which side is correct goes to the coin effect here; the toss outcome is supplied
		// later in TossConnect.
		bool isLeft		= area.Branch_Correct == MissionFloorArea.EBranchDir.eLeft;
		m_Coin			= new MUIDirection3DCoin( effectMng.Dir3DMng, isLeft );
	}

	protected override void Init()
	{
		this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eJunction, MUI3DBtnMng.EDir.eNone, 0 );
		this.UIMng.EventUIMng.isCoinEnable = true;
		// The coin option needs positive GP, a coin-enabled branch and no earlier toss, while
		// IsCoinToss separately demands at least 10 GP.
		this.UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBrunch, GameMng.Inst.PlayerInfo.Value.GP > 0 && Floor.Branch_IsCoin && m_isCoin );

		// コインを捨てているときはそもそもイベント自体がなくなっている
		if ( Floor.IsEventDone ) {
			// コイン処理を消す(コイン処理が戻ったら消しちゃダメ)
			this.UIMng.Btn3DMng.DisableJunction(
				!( Floor.Branch_Correct == MissionFloorArea.EBranchDir.eLeft )
			);
			this.UIMng.EventUIMng.isCoinEnable = false;
			this.UIMng.EventUIMng.Disp( MEventUIMng.EEvent.eBrunch, false );
		}
		// Init always ends back in eWait with the footer enabled, which is why rerunning it after
		// a toss or a failed request returns the player to choosing.
		SetStepWait();
	}

	protected override void UpdateEvent()
	{
		m_Coin.Update();
		switch ( m_Step ) 
		{
		case EStep.eWait:
			Wait();
			break;
		case EStep.eSetFade:
			// フェードアウト開始申請
			FadeOut( FADE_TIME_SLOW );
			// eSetFade + 1 is eCheckFadeOut, so the fade-out is requested once and then polled.
			m_Step	+= 1;
			break;
		case EStep.eCheckFadeOut:
			// フェードアウト終了待ち
			CheckFadeOut();
			break;
		case EStep.eSuccess:
			// 成功演出
			Success();
			break;
		case EStep.eSuccessDir:
			SuccessDir();
			break;
		case EStep.eSuccessEnd:
			SuccessEnd();
			break;
		case EStep.eFaild:
			break;
		case EStep.eTossConnect:
			// コイントス選択の為に1Frame遅延する。
			TossConnect();
			break;
		case EStep.eTossWait:
			// コイントス待ち
			if (!m_Coin.isEnd) { break; }

			Disp_CoinTossEnd( false );

			// コイントス終了待ち
			if (m_Coin.isSuccess)
            {
				// A winning toss reruns Init, which now hides the coin option because m_isCoin is
				// false.
				Init();
				SetStepWait();
			}
            else
            {
				this.UIMng.WndMng.SysWnd.Disp( "MISSION_EVENTTYPE__COINTOSS_MESSAGE_00", true );
				m_Step			= EStep.eTassFailed;
			}
			// コインが成功ならInitしてステップをWaitに戻す。
			break;
		case EStep.eTassFailed:
			// コイントス終了待ち
			if ( !this.UIMng.WndMng.SysWnd.IsDisp() ) {
				break;
			}
			Init();
			SetStepWait();
			break;
		case EStep.eEnd:
		default:
			SetFaseEnd();
			break;
		}
	}

	/// <summary>ステップValueをWAITに戻し、ウインドウを使えるようにする処理</summary>
	void				SetStepWait()
	{
		this.UIMng.SetEnableFooter( true, -1 );
		m_Step	= EStep.eWait;
	}

	public override void MissionSuccess( SceneMission scene )
	{
		scene.SendMessage( "RewardBranch", new SceneMission.MissionReward() );
		this.UIMng.EventUIMng.isCoinEnable = false;
        scene.SendMessage("JunctionSuccess");
		this.UIMng.SetEnableFooter( false, -1 );
	}

	public override void MissionFailed( SceneMission scene )
	{
		this.UIMng.EventUIMng.isCoinEnable = false;
		scene.SendMessage( "RewardEventUpdateEnd" );
		this.UIMng.SetEnableFooter( false, -1 );
	}

	public override bool LastUpdate()
	{
		// Keeps the last update running for as long as the direction manager has not finished.
		return		!m_DirMng.IsEnd();
	}

	bool IsCoinToss()
	{
		// With fewer than 10 GP, an OK dialog formatted with 10 is opened and disposed when
		// dismissed, and the toss is refused.
		if ( GameMng.Inst.PlayerInfo.Value.GP >= 10 ) {
			return	true;
		}

		Dialog_SystemOk		wnd = Dialog_SystemOk.Open( "MISSION_EVENTTYPE__COINTOSS_MESSAGE_01", true, true, true );
		wnd.Format( new object[] {(10).ToString()} );
		wnd.DidOk	+= delegate {
			wnd.Dispose();
		};
		return	false;
	}

	void				Wait()
	{
		// 再開しないといけないんだ・・・
		if ( this.UIMng.EventUIMng.TapBtn == MEventUIMng.EBtn.eCoin ) {
			if ( !IsCoinToss() ) {
				// Clearing the tap stops the same coin tap from reopening the dialog on the next
				// tick.
				this.UIMng.EventUIMng.ResetTap();
				return;
			}

			EventMng.PushProcess( false, false );
			m_Step	= EStep.eTossConnect;
				return;
		}

		// 操作可能？
		if ( this.UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) {
			// eMax means that no 3D button is pressed, so the step waits.
			return;
		}

        QuestInfo info = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();
		// With too little HP the selection is cleared and the header's recovery flow opens,
		// leaving the step at eWait.
		if ( GameMng.Inst.PlayerInfo.HP < info.Mission_MoveHP )
		{
			this.UIMng.Btn3DMng.ResetSelect();
			UIHeader.SharedInstance.DidTapRecover();
			return;
		}

		// 選択値別処理
		switch ( this.UIMng.Btn3DMng.PressBtn ) {
		case MUI3DBtnMng.EBtnType.eJuncL:
			isSuccess								= ( Floor.Branch_Correct == MissionFloorArea.EBranchDir.eLeft );
			GameMng.Inst.MissionInfo.selectBrunchDir= MissionFloorArea.EBranchDir.eLeft;
			break;
		case MUI3DBtnMng.EBtnType.eJuncR:
			isSuccess								= ( Floor.Branch_Correct == MissionFloorArea.EBranchDir.eRight );
			GameMng.Inst.MissionInfo.selectBrunchDir= MissionFloorArea.EBranchDir.eRight;
			break;
		default:
			return;
		}
		// 選択値別処理終了

		this.UIMng.EventUIMng.Undisp();
		this.UIMng.SetEnableFooter( false, -1 );
		this.UIMng.Btn3DMng.SetEnable( false );

		GameMng.Inst.MissionInfo.FloorMng.PreRequestStepMission( delegate( bool success ) {

			// A failed pre-request reruns Init, which restores the buttons and footer for another
			// choice.
			if ( !success ) {
				Init();
				return;
			}

			if( GameMng.Inst.MissionInfo.QuestInfo.isTimeOver ) {
				// A time-out is flagged on the event manager, and the step is left unchanged.
				EventMng.isTimeOut	= true;
				return;
			}

			GameMng.Inst.MissionInfo.FloorMng.RequestProcessToCache( false, false, ( bool obj ) => {
				if ( obj ) {
					switch( GameMng.Inst.MissionInfo.selectBrunchDir ) {
					case MissionFloorArea.EBranchDir.eLeft:
						m_FieldMng.CameraCtrl.SetAngleL( 1.0f );
						break;
					case MissionFloorArea.EBranchDir.eRight:
						m_FieldMng.CameraCtrl.SetAngleR( 1.0f );
						break;
					}
					if ( GameMng.Inst.MissionInfo.FloorMng.isRoCache ) {
						this.UIMng.DisableUpdateQuestText();
					}
					// eWait + 1 is eSetFade; it is reached only from this callback after both
					// requests succeed.
					m_Step		+= 1;
				}
			} );
		} );
	}

	/// <summary>フェードアウト終了待ち</summary>
	void CheckFadeOut()
	{
		// フェードアウトが終了しているか？
		if ( !IsFadeEnd() ) {
			return;
		}
		// 次のFloor更新
		if ( !EventMng.UpdateFloor() ) {
			// UpdateFloor is retried each tick until it returns true; only then is the field
			// rebuilt for the new floor and faded in.
			return;
		}
		m_FieldMng.CameraCtrl.SetDefaultAngle();
		this.UIMng.Btn3DMng.SetBtnMode( MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone, 0 );
		this.UIMng.Btn3DMng.SetEnable( false );
		m_FieldMng.SetStartBlock( MissionFieldDefine.EFieldType.ePassage, EventMng.Floor );
		FadeIn( FADE_TIME );

		if ( Floor.Branch_Type == MissionFloorArea.EBranchType.eBonusRoot ) {
			// ご褒美へ行く分かれ道
			isSuccess	= true;
			m_Step		= EStep.eSuccess;
			return;
		}

		// The bonus-route branch and this fall-through both set isSuccess to true and go to
		// eSuccess.
		isSuccess	= true;
		m_Step		= EStep.eSuccess;
	}

	/// <summary>正解時の演出</summary>
	void				Success()
	{
		// Waits for the fade-in started in CheckFadeOut; SuccessDir then waits for the direction
		// manager before starting the field animation.
		if ( !IsFadeEnd() ) {
			return;
		}

		m_Step		= EStep.eSuccessDir;
	}

	void				SuccessDir()
	{
		if ( !m_DirMng.IsEnd() ) {
			return;
		}
		m_FieldMng.StartAnim();
		m_Step		= EStep.eSuccessEnd;
	}

	/// <summary>成功時の演出終了</summary>
	void				SuccessEnd()
	{
		// Dirは生存を保障
		m_Step	= EStep.eEnd;
	}

	void				TossConnect()
	{
		m_isCoin	= false;
		this.UIMng.EventUIMng.Undisp();
		this.UIMng.SetEnableFooter( false, -1 );
		this.UIMng.Btn3DMng.SetEnable( false );
		this.UIMng.EventUIMng.isCoinEnable	= false;

		// The toss outcome is decided by the floor manager before the animation starts.
		m_Coin.StartAnim( GameMng.Inst.MissionInfo.FloorMng.IsCoinTossSuccess() );
		m_Step		= EStep.eTossWait;
		// The end callback shows the toss-end UI, and eTossWait hides it again once m_Coin.isEnd
		// is true.
		m_Coin.setDidEnd( delegate() {
			Disp_CoinTossEnd( true );
		});
	}
}
