using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// アプリ管理. Lives on a persistent object of the first (title) scene and must wake before the
/// other objects of that scene. It owns the game, sound, graphics and input managers and switches
/// levels: a level is the scene name without its leading "e" (Define.EScene.eHome loads "Home").
/// </summary>
public class AppMng : MonoBehaviour
{
	private const float FADE_IN_TIME_S = 0.1f;	// ManualFadeInAndLoadingSのフェード時間

	private static AppTime ms_Time = new AppTime();

	public static AppMng Inst { get; private set; }

	// Time since the last frame in real time, so it keeps running while the game is paused.
	public static float DeltaTime
	{
		get
		{
			ms_Time.Update();
			return ms_Time.DeltaTime;
		}
	}
	public static float RealTime { get { return ms_Time.RealTime; } }

	// ボタン・ダイアログ演出の共通設定
	public static ButtonControl ButtonControl { get; private set; }
	public static DialogControl DialogControl { get; private set; }

	private GameMng		m_GameMng;
	private SoundMng	m_SoundMng;

	private bool		m_IsChanging;		// シーン切り替え中
	private bool		m_IsFadeInRequest;	// 切り替え先からフェードイン要求があった
	private SceneBase	m_PrevScene;		// 切り替え元のシーン
	private float		m_FadeInTime;

	public GameMng		GameMng		{ get { return m_GameMng; } }
	public SoundMng		SoundMng	{ get { return m_SoundMng; } }
	public GraphicsMng	GraphicsMng	{ get { return GraphicsMng.Inst; } }
	public InputMng		InputMng	{ get { return InputMng.Inst; } }

	public Define.EScene NowScene { get; private set; }
	public Define.EScene PreScene { get; private set; }

	// タイトル画面か
	public bool IsTitle { get { return m_GameMng.Scene != null && m_GameMng.Scene is SceneTitle; } }

	// 起動時ダウンロードの残りファイル数(進捗表示が戻らないよう最大を保持)
	public int KeepedRadLeftFileNum { get; set; }

	//---------------------------------------------
	/**
	 *  シーン切り替え. Fades out, loads the level, then fades in once the new scene has run a
	 *  frame (or, for a manual-fade scene, once it asks). didEnd(true) comes after the fade in;
	 *  didEnd(false) when a change is already running, or the scene is the current one and
	 *  isForce is off.
	 */
	public void SetNextScene( Define.EScene next, float outTime = 0.3f, float waitTime = 0.1f, float inTime = 0.3f, Action<bool> didEnd = null, bool isForce = false )
	{
		if( m_IsChanging || ( next == NowScene && !isForce ) )
		{
			if( didEnd != null )
			{
				didEnd( false );
			}
			return;
		}
		StartCoroutine( ChangeScene( next, outTime, waitTime, inTime, didEnd ) );
	}

	public void SetNextSceneEx( Define.EScene next, Action<bool> didEnd, float outTime = 0.3f, float waitTime = 0.1f, float inTime = 0.3f )
	{
		SetNextScene( next, outTime, waitTime, inTime, didEnd, false );
	}

	// 画面の準備ができたらフェードイン(通常時間)
	public void ManualFadeInAndLoadingL()
	{
		RequestFadeIn( m_FadeInTime );
	}

	// 画面の準備ができたらフェードイン(短時間)
	public void ManualFadeInAndLoadingS()
	{
		RequestFadeIn( FADE_IN_TIME_S );
	}

	// 緊急メンテナンスならタイトルへ戻す(タイトルがメンテナンス案内を表示する)
	public void CheckMaintenanceEmergency()
	{
		if( ZALDENEXNetManager.SharedInstance.IsMaintenance )
		{
			ZALDENEXApp.SharedInstance.Reboot();
		}
	}

	private void RequestFadeIn( float time )
	{
		if( m_IsChanging )
		{
			// Only the scene being loaded can ask; the one being left may still call while it fades.
			if( m_GameMng.Scene != m_PrevScene )
			{
				m_FadeInTime = time;
				m_IsFadeInRequest = true;
			}
			return;
		}
		if( !GraphicsMng.Inst.Fade.IsOpen )
		{
			GraphicsMng.Inst.Fade.In( time );
		}
	}

	private IEnumerator ChangeScene( Define.EScene next, float outTime, float waitTime, float inTime, Action<bool> didEnd )
	{
		m_IsChanging = true;
		m_IsFadeInRequest = false;
		m_FadeInTime = inTime;
		m_PrevScene = m_GameMng.Scene;
		MCUIManager.SharedInstance.LockInput = true;

		// フェードアウト
		FadeCtrl fade = GraphicsMng.Inst.Fade;
		if( !fade.IsClose )
		{
			fade.Out( outTime );
		}
		while( !fade.End )
		{
			yield return null;
		}

		View_NowLoading.SharedInstance.IsVisibleLock = true;
		// Waits in real time, so a paused game (timeScale 0) still changes scene.
		float endTime = Time.realtimeSinceStartup + waitTime;
		while( Time.realtimeSinceStartup < endTime )
		{
			yield return null;
		}

		PreScene = NowScene;
		NowScene = next;
		Application.LoadLevel( next.ToString().Substring( 1 ) );

		// 新しいシーンの登録と最初のフレームを待つ
		while( m_GameMng.Scene == null || m_GameMng.Scene == m_PrevScene )
		{
			yield return null;
		}
		yield return null;
		if( m_GameMng.Scene.IsManualFadeIn )
		{
			while( !m_IsFadeInRequest )
			{
				yield return null;
			}
		}

		// フェードイン
		View_NowLoading.SharedInstance.IsVisibleLock = false;
		fade = GraphicsMng.Inst.Fade;
		fade.In( m_FadeInTime );
		while( !fade.End )
		{
			yield return null;
		}

		MCUIManager.SharedInstance.LockInput = false;
		m_IsChanging = false;
		if( didEnd != null )
		{
			didEnd( true );
		}
	}

	//---------------------------------------------
	private void Awake()
	{
		Inst = this;
		DontDestroyOnLoad( gameObject );
		ms_Time.Start();

		NowScene = Define.EScene.eTitle;
		PreScene = Define.EScene.eTitle;
		m_FadeInTime = 0.3f;

		ButtonControl = gameObject.AddComponent<ButtonControl>();
		DialogControl = gameObject.AddComponent<DialogControl>();

		m_GameMng = new GameMng();

		// サウンド(BGM・ジングル・SEは同じオブジェクトに置く)
		gameObject.AddComponent<SoundBGM>();
		gameObject.AddComponent<SoundJINGLE>();
		gameObject.AddComponent<SoundSE>();
		m_SoundMng = gameObject.AddComponent<SoundMng>();
		m_SoundMng.Init();

		// 通信・計測
		NetMng.BootInit( gameObject );
		AdXCtrl.BootInit();
	}

	private void OnDestroy()
	{
		if( Inst == this )
		{
			Inst = null;
		}
	}
}
