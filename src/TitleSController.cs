/*
 * Runs the title screen as a state machine over SceneTitle.SubStep, advancing once per Update
 * call. It starts the boot load and waits for success, maintenance, or a reload request. It then
 * waits on the title buttons for game start, help or cache clear. Game start routes to manual
 * registration, to a login bonus request, or straight to the next scene, and eFadeOut passes the
 * chosen SceneTitle step to SetStep. Web views, the bonus request and coroutines move SubStep from
 * their callbacks, so the matching wait states do nothing in Update.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class TitleSController
{
	/// <summary>
	/// Values are stored as int in SubStep, and eStart reaches eLogin by incrementing, so eLogin
	/// must stay directly after eStart.
	/// </summary>
	public enum ETitleStep
	{
		eStart = 0,
		eLogin,
		eReload,
		eWebView,	//アップデートのWebviewが立ち上がっている
		eGameCentor,//under game centerがたちあがっている
		eGameStart,
		eNextStep,
		eLoginBonusGain,
		eFadeOut,
		eWait,
	};

	private SceneTitle m_sceneTitle = null;
	
	/// <summary>
	/// Scene step applied by eFadeOut once the fade has ended.
	/// </summary>
	SceneTitle.EStep m_NextStep;
	
	public TitleSController(SceneTitle sceneTitle){
		m_sceneTitle = sceneTitle;
	}
	
	/// <summary>
	/// Set when the cache clear is confirmed; ClearCache runs once more than one second has passed
	/// since ClearCachePushedTime.
	/// </summary>
	bool ClearCachePushed = false;
	float ClearCachePushedTime = -1;

	//フレーム更新
	public void Update(){
		// Nothing advances until both the scene and its title view exist.
		if( m_sceneTitle == null || m_sceneTitle.m_titleView == null){
			return;
		}
		
		switch( (ETitleStep)m_sceneTitle.SubStep ){
			case ETitleStep.eStart:
				m_sceneTitle.m_titleView.Valid();
				GraphicsMng.Inst.Fade.Open();

				// Request Top.
				ZALDENEXApp.SharedInstance.StartBootLoad();
				
				// The increment moves to eLogin, the next enum value.
				m_sceneTitle.SubStep++;
				break;
		
			// Polled every frame. Boot success loads the managers and opens the campaign web view,
			// except during manual registration. Maintenance shows the web view and then reloads.
			// A reload request restarts the boot load.
			case ETitleStep.eLogin:

				// Waiting Boot API.
				if( ZALDENEXApp.IsReady == true ){

					// Reboot.
					SoundMng.Inst.UpdateVolume();
					SoundMng.Inst.BGM.Play( SoundDefine.BGM.MainTheme );
					
					m_sceneTitle.m_titleView.DispBnt();
					
					m_sceneTitle.m_newRegisterView.ApplyLoad();

					GameMng.Inst.QuestMng.QuestBuildingInfoMng.Load();
					GameMng.Inst.BattleMng.Load();
					TutorialMng.Inst.Colosseum.BattleMng.Load();

					ZALDENEXApp.SharedInstance.CardAssets.PreLoadTitle();
					
					GameMng.Inst.AchievementMng.Login(null);

					// Manual registration skips the campaign web view and goes straight to waiting
					// for title buttons.
					if( ZALDENEXApp.SharedInstance.LocalData.Login.NowState == LoginProcState.REGISTERMANUAL ){
						m_sceneTitle.m_infoHUDView.SetInformation( "RECENT_FIX_MESSAGE_029", true );
						m_sceneTitle.SubStep = (int)ETitleStep.eGameStart;
					} else {
						// Set before the view opens so that Update idles while it is up; the close
						// callback moves to eGameStart.
						m_sceneTitle.SubStep = (int)ETitleStep.eWebView;
						UIWebView.Open( WebViewDefine.URL.Title_Campain, ()=>{
							m_sceneTitle.SubStep = (int)ETitleStep.eGameStart;
						} );
					}

				} else if( ZALDENEXNetManager.SharedInstance.IsMaintenance ){

					m_sceneTitle.SubStep = (int)ETitleStep.eWebView;
					
					UIWebView.Open(
						WebViewDefine.URL.Title_Campain,
						() => {
							// Closing the maintenance view clears the maintenance state and sends
							// the flow to eReload, which restarts the boot load.
							ZALDENEXNetManager.SharedInstance.SetDisableMaintenance();
							m_sceneTitle.SubStep = (int)ETitleStep.eReload;	// リロードに飛びます
						}
					);

				} else if( ZALDENEXApp.IsReload == true ){

					m_sceneTitle.SubStep = (int)ETitleStep.eReload;
				}
				
				break;

			case ETitleStep.eReload:
				// Request Top.
				ZALDENEXApp.SharedInstance.StartBootLoad();
				m_sceneTitle.SubStep = (int)ETitleStep.eLogin;
				break;
			case ETitleStep.eWebView:
				break;
			case ETitleStep.eGameCentor:
				break;
			
			case ETitleStep.eGameStart:
				// While a confirmed cache clear is pending, button presses are ignored. ClearCache
				// sets SubStep to eWebView, so it runs only once.
				if( ClearCachePushed ){
					if( Time.time - ClearCachePushedTime > 1.0f ){
						ClearCache();
					}
				} else {
				
					switch( m_sceneTitle.m_titleView.PressBtn ){
						case TUITitle.EPressBtn.eGameStart:
							m_sceneTitle.m_titleView.ResetBtn();
							m_sceneTitle.SubStep = (int)ETitleStep.eNextStep;
							break;
						case TUITitle.EPressBtn.eHelp:
							m_sceneTitle.m_titleView.ResetBtn();
							m_sceneTitle.SubStep = (int)ETitleStep.eWebView;
							UIWebView.Open(
								WebViewDefine.URL.Title_Help,
								()=>{
									m_sceneTitle.SubStep = (int)ETitleStep.eGameStart;
								}
							);
							break;
						case TUITitle.EPressBtn.eCacheClear:
							m_sceneTitle.m_titleView.ResetBtn();
							// The flag stays set unless the player answers No; Yes disposes the
							// dialog and starts the one-second countdown.
							m_sceneTitle.m_titleView.CacheClearPressed = true;
							Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(Localization.Localize("COMMON_DOWNLOADING_03"),true,true, false);
							dialog.DidYes += ()=>{
								dialog.Dispose();
								ClearCachePushed = true;
								ClearCachePushedTime = Time.time;
							};
							dialog.DidNo += ()=>{
								m_sceneTitle.m_titleView.CacheClearPressed = false;
								dialog.Dispose();
							};
							break;
					}
					
					break;
				}
				break;
			
			//次のSceneへ
			case ETitleStep.eNextStep:
				System.GC.Collect();
				
				//何も選ばれなければゲスト登録シーンへ
				if( ZALDENEXApp.SharedInstance.LocalData.Login.NowState == LoginProcState.REGISTERMANUAL ){
					
					// The loading view stays locked while the allocation coroutine runs. Its
					// callback unlocks the view, starts the fade, and targets start mode
					// selection.
					View_NowLoading.SharedInstance.IsVisibleLock = true;

					m_sceneTitle.StartCoroutine(
						ZALDENEXApp.PSP2MemBlockAlloc( 
							() => {
								View_NowLoading.SharedInstance.IsVisibleLock = false;
								
								GraphicsMng.Inst.Fade.Out( 0.3f );
								m_sceneTitle.SubStep = (int)ETitleStep.eFadeOut;
								m_NextStep = SceneTitle.EStep.eStartmodeSelect;
							}
						)
					);
	
					// Update idles in eWait until the coroutine callback switches to eFadeOut.
					m_sceneTitle.SubStep = (int)ETitleStep.eWait;
				} else if( GameMng.Inst.PlayerInfo.IsTutorialEnd == false || GameMng.Inst.PlayerInfo.IsLoginBonus == false ){
					
					// ログインボーナスが発生するか確認をしてから次へ飛ばす
					m_sceneTitle.CheckAndGoNextScene( DidGoToNextScene );
				
				} else {
					// Reached only when the tutorial has ended and IsLoginBonus is true. The
					// request callback leaves eLoginBonusGain for the bonus scene, for the next
					// scene, or back to eGameStart on failure.
					m_sceneTitle.SubStep = (int)ETitleStep.eLoginBonusGain;	

					// Request Login Bonus.
					ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginBonusGain(
						(bool success) =>{
							
							if( success == true ){

								// The login achievement is updated only after a successful
								// request.
								ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Login_();
								
								// ログインボーナス確認.
								if( GameMng.Inst.PlayerInfo.Present.GetLoginBonus() == true){
									GraphicsMng.Inst.Fade.Out( 0.3f );
									
									SceneHuntSelectModel.EnableOliver();
									
									m_sceneTitle.SubStep = (int)ETitleStep.eFadeOut;
									m_NextStep = SceneTitle.EStep.eLoginBonus;
								} else {
									m_sceneTitle.CheckAndGoNextScene( DidGoToNextScene );
								}
							
							} else {
								// On failure the player returns to the title buttons and can press
								// start again.
								m_sceneTitle.SubStep = (int)ETitleStep.eGameStart;
							}
							
						}
					);
				}
				break;
				
			case ETitleStep.eLoginBonusGain:
				// Wait for API Response.
				break;
			
			// Fade out.
			case ETitleStep.eFadeOut:
				// Waits for the fade to finish before invalidating the title view and switching
				// the scene step.
				if( GraphicsMng.Inst.Fade.End == true ){
					m_sceneTitle.m_titleView.Invalid();
					m_sceneTitle.SetStep(m_NextStep);
				}
				break;
			
			case ETitleStep.eWait:
				break;
		}
	}
	
	// 次のシーンへ遷移後、戻ってきた結果をハンドル.
	void DidGoToNextScene( bool success )
	{
		// Only a failed transition is handled: it sets the title step and returns to eGameStart,
		// while success leaves the state unchanged.
		if( success == false ){
			
			//以前はstgateから始めていたが、現在はタイトルから始まるのでタイトルへ戻る
			m_sceneTitle.Step = SceneTitle.EStep.eTitle;
			m_sceneTitle.SubStep = (int)ETitleStep.eGameStart;
		}
	}

	//キャッシュ削除処理
	public void ClearCache(){
		// SubStep is moved to eWebView first so that Update does nothing while the cache is
		// cleared and the app reboots.
		m_sceneTitle.SubStep = (int)ETitleStep.eWebView;
		ZALDENEXApp.SharedInstance.ClearLocalCache();
		ZALDENEXApp.SharedInstance.Reboot();
	}
}
