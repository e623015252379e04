using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// タイトルシーン (object "Scene_Title"; its screens sit under the UI root "UI_Title"). Step picks
/// the controller run each frame and SubStep is that controller's own step: TitleSController for
/// the title and login, RegistPlayerSController for a new player, and this class for the login
/// bonus and login campaign screens before the next scene.
/// </summary>
public class SceneTitle : SceneBase
{
	public enum EStep
	{
		eTitle = 0,			// タイトル・ログイン
		eStartmodeSelect,	// 新規登録
		eLoginBonus,		// ログインボーナス
		eLoginCampaign,		// ログインキャンペーン
		eNextScene,			// 次のシーンへ
	};

	// 画面(ログインボーナスとキャンペーンは非表示で置いておく)
	public TUITitle			m_titleView;
	public TUINewRegister	m_newRegisterView;
	public UIInfobar		m_infoHUDView;
	public TUILoginBonus	m_loginBonusView;
	public TUILoginCampaign	m_loginCampaignView;

	public RegistPlayerSController m_registPlayerSController;

	public EStep	Step	{ get; set; }
	public int		SubStep	{ get; set; }

	private TitleSController	m_titleSController;
	private Action<bool>		m_DidGoNextScene;
	private RocPresentInfo		m_CampaignPresent;

	public void SetStep( EStep step )
	{
		Step = step;
		SubStep = 0;
	}

	/// <summary>
	/// Sends the login campaign request (not during the tutorial, which sends its own) and shows
	/// the campaign when one is given, then goes to Home. On failure the title buttons come back
	/// and didEnd(false) is called.
	/// </summary>
	public void CheckAndGoNextScene( Action<bool> didEnd )
	{
		m_DidGoNextScene = didEnd;
		SetStep( EStep.eNextScene );

		if( TutorialMng.Inst.IsExec() ){
			GoNextScene();
			return;
		}

		ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginCampaignGain( ( success, presentInfo ) => {
			if( !success ){
				EndGoNextScene( false );
				return;
			}
			if( presentInfo == null ){
				GoNextScene();
				return;
			}
			m_CampaignPresent = presentInfo;
			SetStep( EStep.eLoginCampaign );
		} );
	}

	// タイトルのボタン待ちに戻す
	public void ReturnToTitle()
	{
		Step = EStep.eTitle;
		SubStep = (int)TitleSController.ETitleStep.eGameStart;
		if( !GraphicsMng.Inst.Fade.IsOpen ){
			GraphicsMng.Inst.Fade.In( 0.3f );
		}
		m_titleView.Valid();
	}

	private void GoNextScene()
	{
		Step = EStep.eNextScene;
		AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, EndGoNextScene );
	}

	private void EndGoNextScene( bool success )
	{
		// After a successful change this scene is gone, so only a failure touches it.
		if( !success ){
			ReturnToTitle();
		}
		if( m_DidGoNextScene != null ){
			m_DidGoNextScene( success );
		}
	}

	//---------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		m_titleSController = new TitleSController( this );
		m_registPlayerSController = new RegistPlayerSController( this );
		SetStep( EStep.eTitle );
	}

	private void Start()
	{
		m_infoHUDView.Init( false );
		m_loginBonusView.gameObject.SetActive( false );
		m_loginCampaignView.gameObject.SetActive( false );
	}

	private void Update()
	{
		switch( Step ){
			case EStep.eTitle:				m_titleSController.Update();			break;
			case EStep.eStartmodeSelect:	m_registPlayerSController.Update();		break;
			case EStep.eLoginBonus:			UpdateLoginBonus();						break;
			case EStep.eLoginCampaign:		UpdateLoginCampaign();					break;
			case EStep.eNextScene:													break;
		}
	}

	// ログインボーナス: カレンダー → (カード) → 次へ
	private void UpdateLoginBonus()
	{
		switch( SubStep ){
			case 0:
				m_loginBonusView.gameObject.SetActive( true );
				SubStep = 1;
				m_loginBonusView.Init( () => { SubStep = 2; } );
				break;
			case 1:		// 読み込み待ち
				break;
			case 2:
				m_loginBonusView.DispBonus();
				GraphicsMng.Inst.Fade.In( 0.3f );
				SubStep = 3;
				break;
			case 3:
				if( m_loginBonusView.PressBtn == TUILoginBonus.EPressBtn.eNone ){
					break;
				}
				bool isCard = m_loginBonusView.PressBtn == TUILoginBonus.EPressBtn.ePresent
							&& GameMng.Inst.PlayerInfo.Present.GetLoginCardTemplateID() > 0;
				m_loginBonusView.BtnReset();
				if( isCard ){
					m_loginBonusView.DispCard();
					SubStep = 4;
				} else {
					SubStep = 5;
				}
				break;
			case 4:		// カード表示中
				if( m_loginBonusView.PressBtn != TUILoginBonus.EPressBtn.eNone ){
					SubStep = 5;
				}
				break;
			case 5:
				GraphicsMng.Inst.Fade.Out( 0.3f );
				SubStep = 6;
				break;
			case 6:
				if( GraphicsMng.Inst.Fade.End ){
					m_loginBonusView.Dispose();
					CheckAndGoNextScene( null );
				}
				break;
		}
	}

	// ログインキャンペーン: カレンダー → 次へ
	private void UpdateLoginCampaign()
	{
		switch( SubStep ){
			case 0:
				m_titleView.Invalid();
				m_loginCampaignView.gameObject.SetActive( true );
				SubStep = 1;
				m_loginCampaignView.Init( m_CampaignPresent, () => { SubStep = 2; } );
				break;
			case 1:		// 読み込み待ち
				break;
			case 2:
				m_loginCampaignView.DispBonus();
				if( !GraphicsMng.Inst.Fade.IsOpen ){
					GraphicsMng.Inst.Fade.In( 0.3f );
				}
				SubStep = 3;
				break;
			case 3:
				if( m_loginCampaignView.PressBtn != TUILoginCampaign.EPressBtn.eNone ){
					m_loginCampaignView.Dispose();
					GoNextScene();
				}
				break;
		}
	}
}
