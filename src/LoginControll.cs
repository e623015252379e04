/*
 * Runs the login sequences that bring player data from the server: auto-login, creating a player
 * and then loading, and loading after a transfer. Each entry point first wraps the caller's
 * callback through InitDidEndDelegateForAutoLogin. It then either logs in and checks the RocLogin
 * result, or goes straight to StartConnectGetInfo, which queues one coroutine per server request
 * on an MCCoroutineChain and runs them in order. Each queued step sets m_bNowLoading and waits for
 * its response, and an error sets m_bError, stops the coroutines and reports true. m_bDestroyed
 * makes late server callbacks return without touching state after OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;
using MeldavelMC.Unity.Net;
using MsgPack;

public class LoginControll : MonoBehaviour
{

	private MCCoroutineChain m_chain;
	/// <summary>
	/// Set by a queued step when its request starts and cleared by its response; the step's
	/// coroutine yields each frame until then.
	/// </summary>
	private bool m_bNowLoading;
	private System.Action<bool> m_didEnd;	// エラーがあったら TRUE、完了したら FALSE を返す 必ずどっちかは帰すこと
	private bool m_bError;		// コレの監視してるの追加しました
	/// <summary>
	/// Set only in OnDestroy; every server callback checks it first.
	/// </summary>
	private bool m_bDestroyed;

	public LoginControll()
	{
	}

	public void StartAutoLogin( System.Action<bool> didEnd )
	{
		InitDidEndDelegateForAutoLogin( didEnd );

		m_bError = false;
		// 自動ログインしてアカウント情報を取得する
		StartLogin();
	}


	/// <summary>
	/// プレイヤー作成から自動ログインした
	/// </summary>
	public void StartCreatePlayerAndLogin( ReqApiPlayerCreate request, System.Action<bool> didEnd )
	{
		bool isReboot = false;

		InitDidEndDelegateForAutoLogin( didEnd );

		m_bError = false;


		// Suppresses the server's error dialog during player creation so the result codes below
		// choose the dialog; the flag is restored at the start of the callback.
		ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;
		request.ConnectToServer( res =>
		{
			ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
			// ハイドラ復帰時に OnResume → StartAutoLogin と呼ばれて自身が破棄されてからこのコールバックが呼ばれる可能性があるので
			// 自身が破棄されていたらすぐ抜けるようにする
			if( m_bDestroyed ) {
				return;
			}

			if( res.IsError == true ){
				isReboot = false;
				Dialog_SystemOk wnd = null;

				RegistPlayerSController registPlayerSController =  GameObject.Find("Scene_Title").transform.GetComponentInChildren<SceneTitle>().m_registPlayerSController;
				registPlayerSController.setServerResultCode(res.ResultCode);
				// Each known result code opens its own message dialog whose OK reports the error
				// to the caller, while any other code shows a timeout dialog whose OK reboots the
				// app. FAILURE opens nothing and reports the error at once.
				switch( res.ResultCode ) {
				case ServerResultCode.ERR_PLAYER_DUPLICATE_NAME:
					TUINewRegister tuiNewRegister = GameObject.Find("UI_Title").transform.GetComponentInChildren<TUINewRegister>();
				    string recommendNameCutting = tuiNewRegister.checkNameTextLength(GameMng.Inst.PlayerInfo.RecommendName);
                    // Compares the recommended name, trimmed by checkNameTextLength, with the
                    // entered name to choose between the two messages.
                    if (recommendNameCutting != null && recommendNameCutting.CompareTo(GameMng.Inst.PlayerInfo.Name)== 0)
                    {
                        wnd = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_TEAM_01", true, true, true);//その名称はすでに使われています。違う名前にしてください。              
                    }
                    else
                    {
                        wnd = Dialog_SystemOk.Open(Localization.Localize("SYSTEMPOP_TITLE_TEAM_04",recommendNameCutting), true, true, true);//やめたプレイヤー名[{0}]ですが、新しい名前を入力してください。         
                    }
					break;
				case ServerResultCode.ERR_INVITE_INVALID:
					wnd = Dialog_SystemOk.Open( "SYSTEMPOP_TITLE_TEAM_03", true, true, true );//こちらのチームIDはすでに使われています。
					break;
				case ServerResultCode.FAILURE:
					wnd = null;//チームIDの妥当性はすでに上流でException補足しているので、dialogを出力しない。
					break;
				case ServerResultCode.ERR_PLAYER_BADREQUEST:
				case ServerResultCode.ERR_NGWORD:
					wnd = Dialog_SystemOk.Open( "SYSTEMPOP_TITLE_TEAM_02", true, true, true );//使用できない文字が含まれているため、チーム名を使えません。
					break;
				default:
					wnd = Dialog_SystemOk.Open( "SYSTEM_ERROR_TIMEOUT", true, true, true );
					isReboot = true;
					break;
				}
				// OK なら おっけーよ 
				if( wnd != null ) {
					if( !isReboot ) {
						wnd.DidOk += () => {
							wnd.Dispose();
							m_didEnd.Invoke( true );	//チーム作成がエラーだったら、BraTitleにて画面を戻す処置を行う。
						};
					} else {
						wnd.DidOk += () => {
							wnd.Dispose();
							// m_didEnd is not invoked on this path; the app restarts instead.
							ZALDENEXApp.SharedInstance.Reboot();
						};
					}
				} else {
					m_didEnd.Invoke( true );
				}
			} else {
				// The new player is kept in the key chain and the backup record.
				ZALDENEXApp.SharedInstance.LocalData.SavePlayerData();
				// After saving, the same request chain as auto-login loads player data. This
				// callback reports success because a failing step has already stopped the
				// coroutines and reported through m_didEnd.
				StartCoroutine( StartConnectGetInfo( () => {	
					m_didEnd.Invoke( false );	// 情報取得が完了したら登録終了
				} ) );
			}
		} );
	}

	public void StartLoginAfterTransfer( System.Action<bool > didEnd )
	{
		InitDidEndDelegateForAutoLogin( didEnd );

		m_bError = false;
		StartCoroutineGetInfo();
	}

	private void InitDidEndDelegateForAutoLogin( System.Action<bool> didEnd )
	{
		View_NowLoading.SharedInstance.IsVisibleLock = true;

		// The wrapper releases the loading-view lock, calls the caller's callback, then Dispose
		// clears m_didEnd and the chain, so one wrapper serves one completion per entry-point
		// call.
		m_didEnd = (bool bError) => {
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			didEnd( bError );
			Dispose();
		};
	}

	private void StartLogin()
	{
		ReqApiUserLogin request = NetCommand.REQ_API_USER_LOGIN.ToRequest() as ReqApiUserLogin;
		request.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.EncryptedAccountID;


		String deviceToken = NotificationControl.instance.GetDeviceToken();
		// An empty or missing push token falls back to the account ID so the request always
		// carries a value.
		if ( deviceToken == null || deviceToken.Length == 0) {
			// GCMからデバイスIDを取得できなかったらアカウントIDをIDにする
			deviceToken = request.account_id;
		}

		// サーバでURIエンコードされてしまうため、エンコードされなくしておく
		request.devicetoken = WWW.EscapeURL ( deviceToken );


		request.ConnectToServer( res => {
			if( m_bDestroyed ) {
				return;
			}

			if( res.IsError == true ) {
				m_didEnd( true );
				return;
			}

		    // Picks the RocLogin entry from the response's result list; when there is none, Find
		    // returns a default pair whose null Value is reported as an error.
		    RocLogin ro = res.ResultObjects.Find(( KeyValuePair<ServerClassCode, IMsgPack> o) =>
			{
				return o.Key == ServerClassCode.RocLogin;
			}).Value as RocLogin;
			if( ro != null ) {
				// A positive SmartbeatState enables SmartBeat; zero or below disables it.
				SetSmartBeat( ro.SmartbeatState > 0 ? true : false );
				CheckLoginResult( ro );
			} else {
				m_didEnd( true );
			}
		} );
	}

	private void SetSmartBeat( bool enabled )
	{
		if ( enabled ) {
			SmartBeat.SmartBeat.enable();
			SmartBeat.SmartBeat.addExtraData("During Hunt", false.ToString());
		} else {
			SmartBeat.SmartBeat.disable();
		}
	}

	private void CheckLoginResult( RocLogin ro )
	{
		bool bContinue = false;

		// バッチ起動のログイン時はなにもしない
		if( ZALDENEXApp.IsBatchMode == true ) {
			m_didEnd( false );

			return;
		}

		// タイトル画面の場合
		if( AppMng.Inst.IsTitle == true ) {
			// プレイヤーを作っていなかったらなにもしない
			if( ro.IsCreatePlayer > 0 ) {
				bContinue = true;
			} else {
				// A title-screen account with no player is not an error, so false is reported.
				m_didEnd( false );
				
				return;
			}
		} else {
			// タイトル画面以外の場合はすべてのロード処理を実行
			bContinue = true;
		}

		// 自動ログインに成功したら情報取得コルーチンを実行
		if( bContinue == true ) {
			StartCoroutineGetInfo();
		} else {
			// 情報取得に失敗したらなにもしない
			m_didEnd( false );
		}
	}

	private void StartCoroutineGetInfo()
	{
		StartCoroutine( StartConnectGetInfo( () => {
			// ハイドラ復帰時に OnResume → StartAutoLogin と呼ばれて自身が破棄されてからこのコールバックが呼ばれる可能性があるので
			// 自身が破棄されていたらすぐ抜けるようにする
			if( m_bDestroyed ) {
				return;
			}

			// The SmartBeat user ID and server tag are set only when their managers exist, then
			// the accumulated m_bError is reported.
			if( GameMng.Inst != null ) {
				SmartBeat.SmartBeat.setUserId( GameMng.Inst.PlayerInfo.PlayerID.ToString() );
			}
			
			if( ZALDENEXNetManager.SharedInstance != null ) {
				SmartBeat.SmartBeat.addExtraData( "Server", ZALDENEXNetManager.SharedInstance.BootAccessServer.ToString() );
			}

			m_didEnd( m_bError );
		} ) );
	}

	/// <summary>
	/// ログイン時のその他関連情報取得
	/// </summary>
	private IEnumerator StartConnectGetInfo( System.Action didEnd )
	{
		// こんなん見つかった
		if( m_chain != null ) {
			// A chain left from an earlier run is reset and destroyed before a new one is added,
			// so only one chain component is in use.
			m_chain.Reset();
			Destroy( m_chain );
			m_chain = null;
		}

		// 自分自身に
		m_chain = gameObject.AddComponent<MCCoroutineChain>();

		// Each request object is created now, when pushed, but the iterator body, including its
		// m_bError check, runs only when the chain reaches it; steps run in the order pushed.
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_PLAYER_GET_SYNC.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_PLAYER_GET_ASYNC.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_EQUIP_GET_LIST.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_CARD_GET_LIST.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_DECK_GET_LIST.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_ITEM_GET_LIST.ToRequest() ) );	// ステータス上昇アイテムがあったのをすっかり忘れていたので復活
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_QUEST_GET_LIST.ToRequest() ) );
		m_chain.Push( ToCoroutineMethod( NetCommand.REQ_API_HUNT_GET_LIST.ToRequest() ) );
		m_chain.Push( ToCoroutineMethodGetCampaignInfo() );


		// 既にコネクト中リストはないので指定IDから追加しないようにする
		ZALDENEXNetManager.SharedInstance.NetAPI.SkipConnect( NetCommand.REQ_API_PLAYER_GET_ASYNC );
		// The method has no yield, so the chain is built as soon as it is called; the returned
		// enumerator is driven by StartCoroutine on this component, which lets StopAllCoroutines
		// here stop it.
		return m_chain.Run( didEnd );
	}

	/// <summary>
	/// リクエスト要求をコールする
	/// </summary>
	private IEnumerator ToCoroutineMethod( ReqApiBase request )
	{
		// Once any step has failed, later queued steps end immediately without sending requests.
		if( m_bError == true ) {
			yield break;
		}

		m_bNowLoading = true;
		request.ConnectToServer( res => {
			// ハイドラ復帰時に OnResume → StartAutoLogin と呼ばれて自身が破棄されてからこのコールバックが呼ばれる可能性があるので
			// 自身が破棄されていたらすぐ抜けるようにする
			if( m_bDestroyed ) {
				return;
			}

			m_bNowLoading = false;
			if( res.IsError == true ) {
				// Stops the running chain before reporting the error through m_didEnd.
				StopAllCoroutines();
				m_bError = true;
				m_didEnd( true );
			}
		} );

		while( m_bNowLoading == true ) {
			yield return null;
		}
	}

	/// <summary>
	/// キャンペーン情報取得要求コールする
	/// </summary>
	private IEnumerator ToCoroutineMethodGetCampaignInfo()
	{
		if( m_bError == true ) {
			yield break;
		}

		m_bNowLoading = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( false, (bool getSuccess) => {
			// ハイドラ復帰時に OnResume → StartAutoLogin と呼ばれて自身が破棄されてからこのコールバックが呼ばれる可能性があるので
			// 自身が破棄されていたらすぐ抜けるようにする
			if( m_bDestroyed ) {
				return;
			}
			// m_bNowLoading is cleared only after the quest list returns when a campaign is open
			// and started; otherwise it is cleared at once, so this step waits for one or two
			// responses.
			if( GameMng.Inst.PlayerInfo.Campaign.IsExist
				&& GameMng.Inst.PlayerInfo.Campaign.State == CampaignDefine.EState.eOpen
				&& GameMng.Inst.PlayerInfo.Campaign.PlayerState == CampaignDefine.EPlayerState.eStart)
			{
				// キャンペーンクエストリスト情報を取得する
				ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetQuestList( (bool questListSuccess) =>
				{
					// ハイドラ復帰時に OnResume → StartAutoLogin と呼ばれて自身が破棄されてからこのコールバックが呼ばれる可能性があるので
					// 自身が破棄されていたらすぐ抜けるようにする
					if( m_bDestroyed ) {
						return;
					}

					m_bNowLoading = false;
					if ( questListSuccess == false )
					{
						StopAllCoroutines();
						m_bError = true;
						m_didEnd( true );
					}
				});
			} else {
				m_bNowLoading = false;
			}
		} );

		while( m_bNowLoading == true ) {
			yield return null;
		}
	}

	void OnDestroy()
	{
		// Set before Dispose so callbacks still pending on the server side return early instead of
		// using the cleared state.
		m_bDestroyed = true;
		Dispose();
	}

	private void Dispose()
	{
		// Clears the completion wrapper; a new one is installed by the next entry-point call.
		m_didEnd = null;

		if( m_chain != null ) {
			m_chain.Reset();
			Destroy( m_chain );
			m_chain = null;
		}
	}
}
