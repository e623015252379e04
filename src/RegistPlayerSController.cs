using ZALDENEX.Net;

/// <summary>
/// Drives the new-player registration (SceneTitle step eStartmodeSelect) through
/// SceneTitle.SubStep: open the register view, wait for OK with a name, send the create request,
/// then go on to the next scene. A refused request returns to the input with the refused field
/// cleared.
/// </summary>
public class RegistPlayerSController
{
	public enum ERegistStep
	{
		eOpen = 0,
		eInput,
		eRequest,	// 登録通信中
		eNextScene,	// 次のシーンへ
	};

	private SceneTitle m_sceneTitle = null;
	private ServerResultCode m_ResultCode;

	public RegistPlayerSController( SceneTitle sceneTitle )
	{
		m_sceneTitle = sceneTitle;
	}

	// 登録エラー時の応答コード(LoginControllが設定する)
	public void setServerResultCode( ServerResultCode code )
	{
		m_ResultCode = code;
	}

	//フレーム更新
	public void Update()
	{
		TUINewRegister view = m_sceneTitle.m_newRegisterView;

		switch( (ERegistStep)m_sceneTitle.SubStep ){
			case ERegistStep.eOpen:
				view.Open();
				GraphicsMng.Inst.Fade.In( 0.3f );
				m_sceneTitle.SubStep = (int)ERegistStep.eInput;
				break;

			case ERegistStep.eInput:
				if( !view.IsPressOK ){
					break;
				}
				view.ResetBtn();
				string playerName = view.PlayerName;
				view.IsEnableButton = false;
				m_sceneTitle.SubStep = (int)ERegistStep.eRequest;
				ZALDENEXApp.SharedInstance.RequestCreatePlayer( playerName, view.InviteCode, DidCreatePlayer );
				break;

			case ERegistStep.eRequest:
			case ERegistStep.eNextScene:
				break;
		}
	}

	private void DidCreatePlayer( bool success )
	{
		TUINewRegister view = m_sceneTitle.m_newRegisterView;
		if( success ){
			m_sceneTitle.SubStep = (int)ERegistStep.eNextScene;
			m_sceneTitle.CheckAndGoNextScene( ( bool bNext ) => {
				// The scene is already back on the title buttons; only the register view is left.
				if( !bNext ){
					view.Close();
				}
			} );
			return;
		}

		// 入力に戻す
		if( m_ResultCode == ServerResultCode.ERR_INVITE_INVALID ){
			view.ClearInviteCode();
		} else if( m_ResultCode == ServerResultCode.ERR_NGWORD || m_ResultCode == ServerResultCode.ERR_PLAYER_BADREQUEST ){
			view.ClearName();
		}
		view.IsEnableButton = true;
		m_sceneTitle.SubStep = (int)ERegistStep.eInput;
	}
}
