/*
 * A persistent singleton ties boot loading, rebooting, error dialogs, login entry points and
 * resume timeouts to the managers it owns. Awake publishes the instance and keeps it across scene
 * loads, and Start builds the data, parameter and asset managers; outside the title scene, Start
 * also runs the boot coroutine. A successful boot sets m_bInitEnd, which IsReady combines with the
 * network manager's readiness. Error, retry and resume paths all end in Reboot, which clears
 * m_bInitEnd and the memory cache before loading the "Reboot" scene.
 */
using System.Collections;
using System;

// 製品向けプロジェクト定義
// UGCからコールされるアプリケーション層のオブジェクトやクラスのメソッド、プロパティ等を定義

public class ZALDENEXApp : UnityEngine.MonoBehaviour {
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; AppVersion and other members reach the managers
	/// through it.
	/// </summary>
	public static ZALDENEXApp SharedInstance { get; private set; }

	public static bool IsBatchMode = false;
	/// <summary>
	/// True only after a boot load failed while the network manager is not in maintenance; Awake
	/// and StartBootLoad set it back to false.
	/// </summary>
	public static  bool IsReload { get; private set; }

	public static bool IsReady
	{
		// Stays false from the start of a Reboot until the next boot load succeeds.
		get { return SharedInstance != null && SharedInstance.m_bInitEnd && ZALDENEXNetManager.IsReady; }
	}

	/// <summary>
	/// Kept in a field so each nested dialog, and every re-entry into ConnectRetryCheck, calls the
	/// same callback.
	/// </summary>
	private Action<bool> m_RetryEnd;

	bool	 m_bInitEnd;
	/// <summary>
	/// While true, OnApplicationPause ignores pause and resume events; CheckResumeTimeout and
	/// RebootInternal clear it.
	/// </summary>
	bool	 m_bNeedDispResumeTimeout;
	DateTime m_suspendTime;
	bool	 m_ApplicationPause;

	/// <summary>
	/// SetError appends the member name to "AppError_" to form the dialog key, so renaming a member
	/// changes that key; None means no error has been recorded yet.
	/// </summary>
	public enum ErrorStateType : int
	{
		None = 0,
		Fatal = 1,
		LackOfLocalStorage = 2,
		Other = 3,
	}

	// クライアント全体のエラー状態管理
	public ErrorStateType ErrorState { get; set; }
	// 初期化済か
	public bool IsStartEnd            { get; private set; }


	// ローカルデータ
	public ZALDENEX.LocalData LocalData    		{ get; private set; }
	// バージョン管理
	public VersionManager VersionManager	{ get; private set; }
	// サーバ側パラメータ管理
	public ParamManager ParamManager		{ get; private set; }
	// カードアセット管理
	public CardAssetManager CardAssets		{ get; private set; }
	// マップアセット管理
	public MapAssetManager MapAssets		{ get; private set; }
	// 3Dアセット管理
	public ModelAssetManager ModelAssets	{ get; private set; }
	// アイテムアイコンアセット管理
	public ItemIconAssetManager ItemIconAssets	{ get; private set; }
	// バトルエフェクトアセット管理
	public BattleEffectAssetManager BattleEffectAssets	{ get; private set; }
	// ハンター立ち絵アセット管理
	public CharaAssetManager CharaAssets	{ get; private set; }
	// シルエットアイコンアセット管理
	public SilhouetteIconAssetManager SilhouetteIconAssets	{ get; private set; }
	// 属性アイコンアセット管理
	public AttributeIconAssetManager AttributeIconAsset	{ get; private set; }
	// バナーアセット管理
	public BannerAssetManager BannerAsset	{ get; private set; }

	// 実行プラットフォーム Android =2
	public static int RuntimeOS { get { return 2; } }
	// 端末の種類文字列.アップデート向け
	public static string DeviceModel { get { return UnityEngine.SystemInfo.deviceModel.Replace(" ", "_"); } }

	// 画面表示用のバージョン文字列取得
	// "1.00.0 → "1.0.0.0.2"
	// "2.99.0 → "2.99.0.3.2"
	public string AppVersion
	{
		// The result has five dot-separated parts: major, minor, patch, the fourth part or the
		// server's OS version, then the platform.
		get {
			string verStr = SharedInstance.VersionManager.AppVersion.ToString();

			// バージョンの"00" を 0 に変換
			System.Text.RegularExpressions.GroupCollection array = System.Text.RegularExpressions.Regex.Matches(verStr, @"(\w?)(\w?\w?)(\w?\w?)(\w?\w?)")[0].Groups;
			// Each group takes at most one or two word characters, so a version string of "10000"
			// splits into "1", "00", "00" and an empty group. Int32 conversion drops the leading
			// zeros, which gives "1.0.0".
			verStr = array[1] + "." + System.Convert.ToInt32(array[2].Value).ToString() + "." + System.Convert.ToInt32(array[3].Value).ToString();

			// バージョンに下2桁が有る場合はそれも挿入する
			if(! string.IsNullOrEmpty(array[4].Value) )
			{
				verStr += "." + System.Convert.ToInt32(array[4].Value).ToString();
			}
			else
			{
				// With no fourth group, the OS version reported for the boot access server fills
				// that slot, so "10000" becomes "1.0.0.<os>".
				verStr += "." + ZALDENEX.Net.ZALDENEXServerHelper.OSVersion(ZALDENEXNetManager.SharedInstance.BootAccessServer).ToString();
			}

			// 実行プラットフォーム(od)を挿入
			verStr += "." + RuntimeOS.ToString();

			return verStr;
		}
	}

	// バージョン更新要求ダイアログを表示する
	public void DispAppVersionUpDialog( Action didEnd )
	{
		string message  = Localization.instance["APPLICATION_UPDATE"];
		bool   bRetry   = false;

		// bRetry is false here, unlike the other dialogs, which pass true.
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(message, bRetry, true, true);
		dialog.DidOk += () => {
			// 外部URLをブラウザで開く
			dialog.Dispose();
			// Opens the store page only when a URL exists, but didEnd runs either way.
			string __url    = this.VersionManager.GetStoreURL();
			if(__url != null) { UnityEngine.Application.OpenURL(__url); }
			didEnd();
		};
	}

	// 強制再試行案内
	public void ForceRetry(Action RetryProc)
	{
		// The retry action runs only after the user presses OK.
		Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEM_ERROR_NET_CONNECT_RETRY", true, true, true );
		wnd.DidOk += () => {
			wnd.Dispose();
			if(RetryProc != null){ RetryProc(); }
		} ;
	}

	// 再度接続コールバック
	// RetryEnd.Invoke(true);	// 再接続
	// RetryEnd.Invoke(false);	// 接続を断念し再起動
	public void ConnectRetryCheck( Action<bool> RetryEnd )
	{
		// Yes reports true, meaning reconnect; No leads to follow-up confirmations that depend on
		// the current scene.
		m_RetryEnd = RetryEnd;

		//	再接続を行います。実行しますか?
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_02", true, true, false);
		dialog.DidYes += () => {
			// サーバに接続
			dialog.Dispose();
			m_RetryEnd(true);
		};
		dialog.DidNo += () => {
			// ネットエラー処理
			dialog.Dispose();
			// In the hunt scene, two confirmations come before the callback gets false and the app
			// reboots. In the hunt result scene, one confirmation reports false without a reboot.
			// In any other scene, one confirmation reboots and then reports false. Any No
			// re-enters this method with the same callback, so the retry prompt appears again.
			// Reboot only starts a coroutine that waits 0.2 s, so the callback runs before the
			// scene loads in either order.
			switch( AppMng.Inst.NowScene )
			{
			case Define.EScene.eHunt:
				// 狩りクエスト中（精算前）は、アイテムの付与、戦闘結果登録が実行されていないため、「中断確認」「終了確認」の対象とする
				Dialog_SystemYesNo dialog2 = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_03", true, true, false);
				dialog2.DidYes += () => {
					dialog2.Dispose();
					Dialog_SystemYesNo dialog3 = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_04", true, true, false);
					dialog3.DidYes += () => {
						dialog3.Dispose();
						m_RetryEnd(false);
						Reboot();
					};
					dialog3.DidNo += () => {
						// 再度ネットエラー案内へ戻す
						dialog3.Dispose();
						ConnectRetryCheck(m_RetryEnd);
					};
				};
				dialog2.DidNo += () => {
					// 再度ネットエラー案内へ戻す
					dialog2.Dispose();
					ConnectRetryCheck(m_RetryEnd);
				};
				break;
				
			case Define.EScene.eHuntResult:
				// 狩り終了後は、アイテムの付与、戦闘結果登録が済んでいるため、「終了確認」「再起動確認」の対象とする
				Dialog_SystemYesNo dialog4 = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_05", true, true, false);
				dialog4.DidYes += () => {
					dialog4.Dispose();
					m_RetryEnd(false);
				};
				dialog4.DidNo += () => {
					// 再度ネットエラー案内へ戻す
					dialog4.Dispose();
					ConnectRetryCheck(m_RetryEnd);
				};
				break;
				
			default:
				// 他の通常画面は、強制で再起動とする
				Dialog_SystemYesNo dialog5 = Dialog_SystemYesNo.Open("SYSTEMPOP_HUNT_RESULT_03", true, true, false);
				dialog5.DidYes += () => {
					dialog5.Dispose();
					Reboot();	// 常にタイトルから始めさせる
					m_RetryEnd(false);
				};
				dialog5.DidNo += () => {
					// 再度ネットエラー案内へ戻す
					dialog5.Dispose();
					ConnectRetryCheck(m_RetryEnd);
				};
				break;
			}

		};

	}

	// エラー設定
	public void SetError(ErrorStateType type)
	{
		// Only the first error is shown; later calls return silently while ErrorState is not None,
		// and Start is where it is set back to None.
		if (this.ErrorState != ErrorStateType.None)
		{
			return;
		}
		
		this.ErrorState = type;
		Dialog_SystemOk dialog = Dialog_SystemOk.Open("AppError_" + type.ToString(), true, true, true);
		dialog.DidOk += () =>
		{
			dialog.Dispose();
			Reboot();
		};
	}
	// エラー設定(ハンドルされていないExceptionが発生した場合に呼ばれる
	public void SetError(Exception e)
	{
		ErrorStateType errorStateType = ErrorStateType.None;

		// The comparison is on the exact type, so an exception derived from IOException maps to
		// Fatal, not LackOfLocalStorage.
		if (e.GetType() == typeof(System.IO.IOException))
		{
			errorStateType = ErrorStateType.LackOfLocalStorage;
		}
		else
		{
			errorStateType = ErrorStateType.Fatal;
		}
		
		this.SetError(errorStateType);
	}

	// ゲーム起動時のロード開始
	public void StartBootLoad()
	{
		// Cleared before the coroutine starts, so IsReload reflects only this boot attempt.
		IsReload = false;
		StartCoroutine (this.StartBootLoadEx());
	}

	// ゲーム起動時のロード開始(コルーチン)
	IEnumerator StartBootLoadEx()
	{
		// ローカルデータの読み込み開始
		try
		{
			this.LocalData.ReadFromFile();
		}
		catch(Exception e)
		{
			this.SetError(e);
			// A read failure stops the boot with m_bInitEnd still false, so IsReady stays false.
			yield break;
		}

		// ブートロード
        MCUIManager.SharedInstance.ForceUnlockInput();
		View_NowLoading.SharedInstance.ForceVisibleOff();
		BootLoad loader = GetComponent<BootLoad>();
		// A leftover loader is disposed and unused assets are unloaded before a fresh BootLoad is
		// added, so repeated boots do not stack loaders.
		if (loader != null)
		{
			loader.Dispose();
			loader = null;
			System.GC.Collect();
			yield return UnityEngine.Resources.UnloadUnusedAssets();
		}
		loader = gameObject.AddComponent<BootLoad>();

		// ブートアプリバージョンチェック
		IEnumerator coroutine = loader.Run((bool bError) =>
		{
			// On success the flag that IsReady needs is set; on failure only IsReload changes.
			if(bError == true)
			{
				// サーバ設定が存在しない場合はエラー
				IsReload = !ZALDENEXNetManager.SharedInstance.IsMaintenance;
			}
			else
			{
				m_bInitEnd = true;
			}
		});
		yield return StartCoroutine(coroutine);
	}

	// Reboot発行
	public void Reboot()
	{
		// The BGM stops at once. The rest runs in RebootInternal after a short wait.
		SoundMng.Inst.BGM.Stop(true);
		StartCoroutine( RebootInternal() );
	}
	// Rebootのための実行処理
	IEnumerator RebootInternal()
	{
		m_bInitEnd = false;
		m_bNeedDispResumeTimeout = false;

		yield return new UnityEngine.WaitForSeconds(0.2f);

		// Exceptions while clearing are swallowed so that the "Reboot" scene always loads.
		try
		{
			// 応答コードを初期状態に戻す
			ClearMemoryCache();
		}
		catch
		{
			//for safe.
		}
		UnityEngine.Application.LoadLevel("Reboot");
	}
	

	// ユーザ生成
	public void RequestCreatePlayer(string playerName,string inviteCode,Action<bool> didLoad)
	{
		// A null or empty name fails at once, without any dialog.
		if(playerName == null || playerName.Length == 0)
		{
			didLoad(false);
			return;
		}
		var request = ZALDENEX.Net.NetCommand.REQ_API_PLAYER_CREATE.ToRequest() as ZALDENEX.Net.ReqApiPlayerCreate;
		try
		{
			request.player_name	= ZALDENEXNetAPI.StringToUTF8Base64(playerName);
			request.player_name_base = ZALDENEXNetAPI.StringToUTF8Base64(playerName);
			// The index must be greater than 0, so a match at the start is excluded. With a stored
			// name "Bob", "XBob" gives index 1 and the base name "Bob"; "Bob2" gives index 0 and
			// keeps "Bob2" as the base.
			if(GameMng.Inst.PlayerInfo.Name != null && playerName.IndexOf(GameMng.Inst.PlayerInfo.Name) > 0)
			{
				request.player_name_base = ZALDENEXNetAPI.StringToUTF8Base64(GameMng.Inst.PlayerInfo.Name);
			}
			// An encoding failure shows a dialog, and didLoad(false) runs only after OK is
			// pressed.
			request.invite_code = ZALDENEXNetAPI.StringToUTF8Base64(inviteCode);
		} catch
		{
			// このエラーはユーザー名に使用できない文字が含まれている時に発生。

			Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEMPOP_TITLE_SYSTEM_02", true, true, true );
			wnd.DidOk += () => {
				// エラーのため実施済みではなくする
				wnd.Dispose();
				didLoad(false); 
			} ;
			return ;
		}

		LoginControl.StartCreatePlayerAndLogin(request, (bool bError) =>
		{
			// bError is inverted, so didLoad(true) means the player was created and logged in.
			didLoad(!bError);
		});
	}
	
	// 自動ログイン
	public void StartAutoLogin(Action<bool> didEnd)
	{
		LoginControl.StartAutoLogin((bool bError) =>
		{
			didEnd(!bError);
		});
	}

	// 機種移行後ログイン
	public void StartLoginAfterTransfer(Action<bool> didEnd)
	{
		LoginControl.StartLoginAfterTransfer((bool bError) =>
		{
			didEnd(!bError);
		});
	}

	/// <summary>
	/// Adds the component on first access and reuses it afterwards; StartAutoLogin and
	/// StartLoginAfterTransfer follow the same inverted-flag pattern.
	/// </summary>
	public LoginControll LoginControl
	{ 
		get {
			LoginControll loginControl = this.gameObject.GetComponent<LoginControll>();
			if (loginControl == null)
			{
				loginControl =  this.gameObject.AddComponent<LoginControll>();
			} 

			return loginControl; 
		}
	}
	
	// よく解放漏れが発生するアセットの強制解放を試みる
	public void Dispose()
	{
		// Before Start assigns the managers, there is nothing to release.
		if (this.CardAssets == null)
		{
			return;
		}
		
		this.CardAssets.ClearAll ();
		this.MapAssets.ClearAll ();
		this.ModelAssets.ClearAll();
		this.ItemIconAssets.ClearAll();
		this.BattleEffectAssets.ClearAll();
		this.CharaAssets.ClearAll();
		this.SilhouetteIconAssets.ClearAll();
		this.AttributeIconAsset.ClearAll();
		ClearMemoryCache ();
	}

	//----------------------------------------------------------

	// ※	以下はUnity制御関数
	void Awake()
	{
		// Directorよりもずっと最初に実行される。
		// 自分をDestroyさせないようにする
		ZALDENEXApp.SharedInstance = this;
		ZALDENEXApp.IsReload = false;
		DontDestroyOnLoad(this.gameObject);

        // タッチ一点のみ
        InputMng.Inst.SetMultiTouch(false);

		// 端末キーチェーン初期化処理
		KeyChainBinding.Init(MeldavelMC.Unity.MCSystem.PermanentDirectoryPath, "KEYCHAIN_KEY_PLACEHOLDER");

		// タイマ初期化
		m_bInitEnd = false;
		m_bNeedDispResumeTimeout = false;
		IsReload = false;
	}

	void Start () {
		this.ErrorState = ErrorStateType.None;
		this.LocalData = new ZALDENEX.LocalData();
		// ローカルデータ初期化
		this.LocalData.Init();
		// アップデートマネージャ初期化
		this.VersionManager = new VersionManager();
		// パラメータマネージャ初期化
		this.ParamManager        = new ParamManager();
		
		// カードマネージャの初期化
		this.CardAssets = this.GetComponentInChildren<CardAssetManager>();
		// マップマネージャの初期化
		this.MapAssets = this.GetComponentInChildren<MapAssetManager>();
		// 3Dモデルマネージャー初期化
		this.ModelAssets = this.GetComponentInChildren<ModelAssetManager>();
		// アイテムアイコンマネージャー初期化
		this.ItemIconAssets = this.GetComponentInChildren<ItemIconAssetManager>();
		// バットルエフェクトマネージャー初期化
		this.BattleEffectAssets = this.GetComponentInChildren<BattleEffectAssetManager>();
		// ハンター立ち絵マネージャー初期化
		this.CharaAssets = this.GetComponentInChildren<CharaAssetManager>();
		// シルエットアイコンマネージャー初期化
		this.SilhouetteIconAssets = this.GetComponentInChildren<SilhouetteIconAssetManager>();
		// 属性アイコンマネージャー
		this.AttributeIconAsset = this.GetComponentInChildren<AttributeIconAssetManager>();
		// バナーマネージャー
		this.BannerAsset = this.GetComponentInChildren<BannerAssetManager>();
		// ローカリゼーション
		Localization.instance.Init(ClientDefine.LocalizeDirectoryPath);

		// TitleScene以外から起動の場合はそのままロード開始
		// 画面遷移からTitleSceneでBoot機能を使用することを想定している
		if(AppMng.Inst.IsTitle == false)
		{
			StartCoroutine(this.StartBootLoadEx());
		}

		this.IsStartEnd = true;
	}

	void OnDestroy()
	{
		m_RetryEnd = null;
		ZALDENEXApp.SharedInstance = null;
	}
	
	
	/// <summary>
	/// A pause records the time. A resume checks the timeout only if a pause was recorded first.
	/// </summary>
	void OnApplicationPause(bool bPause)
	{
		if(m_bNeedDispResumeTimeout)
		{
			return;
		}

		if(bPause)
		{
			m_suspendTime = DateTime.Now;
			m_ApplicationPause = true;
		}
		else
		{
			if (m_ApplicationPause == false)
			{
				return;
			}
			StartCoroutine( WaitCheckTimeOut() );
		}
	}
	IEnumerator WaitCheckTimeOut()
	{
		// The zero-second wait defers the check to a later frame.
		yield return new UnityEngine.WaitForSeconds(0.0f);

		try
		{
			m_ApplicationPause = false;
			DateTime now       = DateTime.Now;
			// Subtracting the limit from now gives the cut-off. With a one-hour limit, a pause at
			// 10:00 and a resume at 11:30 give a cut-off of 10:30; since 10:00 is earlier, the app
			// reboots.
			DateTime checkTime = now.AddHours(-ClientDefine.RESUME_TIMEOUT_HOUR);
			if( m_suspendTime < checkTime )
			{
				m_bNeedDispResumeTimeout = true;
				CheckResumeTimeout();
			}
		}
		catch (Exception)
		{
			//for safe.
		}
	}
	bool CheckResumeTimeout()
	{
		if(m_bNeedDispResumeTimeout == false)
		{
			return false;
		}

		// The network manager is reset here and again in ClearMemoryCache during the reboot.
		ZALDENEXNetManager.SharedInstance.Reset();

		m_bNeedDispResumeTimeout = false;
		Reboot();
		return true;
	}

	// ローカルキャッシュのデータ削除
	public void ClearLocalCache()
	{
		// パック系データ初期化
		ZALDENEX.Net.CardPackLocalStorage.Clear();
		// Clears stored pack data, then the in-memory asset managers, the parameter cache and
		// localization. The memory cache is cleared last.
		ZALDENEX.Net.MapPackLocalStorage.Clear();
		ZALDENEX.Net.ModelPackLocalStorage.Clear();
		ZALDENEX.Net.ItemIconPackLocalStorage.Clear();
		ZALDENEX.Net.BattleEffectPackLocalStorage.Clear(); 
		ZALDENEX.Net.CharaPackLocalStorage.Clear();
		ZALDENEX.Net.CharaIconPackLocalStorage.Clear();
		ZALDENEX.Net.SilhouetteIconPackLocalStorage.Clear();
		ZALDENEX.Net.AttributeIconPackLocalStorage.Clear();
		ZALDENEX.Net.EventPackLocalStorage.Clear();

		// ローカルのみのワークもクリア
		this.CardAssets.ClearAll();
		this.MapAssets.ClearAll();
		this.ModelAssets.ClearAll();
		this.ItemIconAssets.ClearAll();
		this.BattleEffectAssets.ClearAll();
		this.CharaAssets.ClearAll();
		this.SilhouetteIconAssets.ClearAll();
		this.AttributeIconAsset.ClearAll();

		// パラメータマネージャーのキャッシュ削除
		this.ParamManager.ClearLoaclCacheAll();

		// ローカリゼーションデータもクリア
		Localization.instance.ClearLocalStorage();

		ClearMemoryCache();
	}

	private void ClearLocalData()
	{
	}

	private void ClearAccountData()
	{
	}

	// 起動中のデータを今一度クリアしてみる
	private void ClearMemoryCache()
	{
		// レスポンスキー等をクリア
		ZALDENEXNetManager.SharedInstance.Reset();

		// UGCゲーム用深層部
		this.VersionManager.Clear();
	}

	//------------------------------------------------------------------

	public static System.Collections.IEnumerator PSP2MemBlockAlloc(Action didEnd = null)
	{
		// Runs a garbage collection and yields one frame before the callback, so it must run as a
		// coroutine.
		System.GC.Collect(); yield return null;
		if (didEnd != null)
		{
			didEnd();
		}
	}
}
