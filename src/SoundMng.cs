/*
 * Owns the BGM, jingle and SE players found on its GameObject and exposes them through the static
 * Inst. Init must run first: it sets Inst, keeps the object across scenes and initializes the
 * three players. Update then lowers the BGM volume while a jingle plays. OnApplicationPause mutes
 * BGM and stops SE on pause, and fades BGM back in after resume. m_PrevBGMVol is shared by the
 * jingle ducking and the pause handling.
 */
using UnityEngine;
using System.Collections;

public class SoundMng : MonoBehaviour
{
	//==================================================
	// 定数
	//==================================================
	private const float JINGLE_PLAY_BGM_VOLUME = 0.4f;	// ジングル再生中のBGM音量

	//==================================================
	// メンバ変数
	//==================================================
	private bool m_Init;			// 初期化したか
	private bool m_IsStop;			// 停止中か
	
	private SoundBGM m_BGM;
	private SoundJINGLE m_JINGLE;
	private SoundSE m_SE;

	private EJingle m_Step;
	private float m_BGMVol;
	private float m_PrevBGMVol;
	/// <summary>
	/// Max means no BGM was recorded at pause, so resuming leaves the sound as it is.
	/// </summary>
	private SoundDefine.BGM m_PauseBGM = SoundDefine.BGM.Max;

	//==================================================
	// シングルトン
	//==================================================
	private static SoundMng ms_Inst = null;
	public static SoundMng Inst
	{
		get{ return ms_Inst; }
	}

	//==================================================
	// プロパティ宣言
	//==================================================
	public SoundBGM BGM
	{
		get{ return m_BGM; }
	}

	public SoundJINGLE JINGLE
	{
		get{ return m_JINGLE; }
	}

	public SoundSE SE
	{
		get{ return m_SE; }
	}

	//==================================================
	// 外部
	//==================================================
	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init()
	{
		ms_Inst = this;
		DontDestroyOnLoad( gameObject );

		//-----------------------------
		// コンポーネントから
		// 各サウンド取得
		//-----------------------------
		m_BGM = gameObject.GetComponent< SoundBGM >();
		m_JINGLE = gameObject.GetComponent< SoundJINGLE >();
		m_SE = gameObject.GetComponent< SoundSE >();

		//-------------------
		// 各サウンド初期化
		//-------------------
		m_BGM.Init();
		m_JINGLE.Init();
		m_SE.Init();

		m_Init = true;
	}

	//---------------------------------------------
	/**
	 *  解放
	 */
	public void Dispose()
	{
		//-------------
		// 各音削除
		//-------------
		if( m_SE != null )
		{
			m_SE.Dispose();
			m_SE = null;	// Sound破棄前にリセット
		}
		if( m_BGM != null )
		{
			m_BGM.Final();
			m_BGM = null;	// Sound破棄前にリセット
		}
		if( m_JINGLE != null )
		{
			m_JINGLE.Dispose();
			m_JINGLE = null;	// Sound破棄前にリセット
		}
	}

	//---------------------------------------------
	/**
	 *  音量更新
	 */
	public void UpdateVolume()
	{
		if( !m_Init )
			return;

		//------------------
		// コンフィグから
		// 音量取得
		//------------------
		m_BGM.UpdateVolume( ZALDENEXApp.SharedInstance.LocalData.Config.BGMVol );
		m_JINGLE.UpdateVolume( ZALDENEXApp.SharedInstance.LocalData.Config.SEVol );
		m_SE.UpdateVolume( ZALDENEXApp.SharedInstance.LocalData.Config.SEVol );
	}

	//==================================================
	// Unity
	//==================================================
	//---------------------------------------------
	/**
	 *  インスタンス生成時
	 */
	private void Start()
	{
	}

	//---------------------------------------------
	/**
	 *  毎更新時
	 */
	private void Update()
	{
		if( !m_Init )	//フラグがtrueになったら毎フレーム動く
			return;

		switch( m_Step )
		{
		// =============カスタム追加ここから=============
		//ジングル再生後のBGM復帰処理
		//後々BGMが途中でなってもBGM繰り上げをやる時に割と使える
		case EJingle.eWait:
			if( JINGLE.IsPlaying() )//ジングル取得＆鳴ってるかどうか
			{
				m_PrevBGMVol = ZALDENEXApp.SharedInstance.LocalData.Config.BGMVol;
				// Ducking never raises the volume: a configured 0.8 is lowered to 0.4, while 0.3
				// stays 0.3.
				float newBGMVol = Mathf.Min( m_PrevBGMVol, JINGLE_PLAY_BGM_VOLUME );
				m_BGM.UpdateVolume( newBGMVol );
				m_Step = EJingle.ePlay;
			}
			break;
		// =============カスタム追加ここまで=============
		// =============カスタム追加ここから=============
		//ジングル再生後のBGM復帰処理
		case EJingle.ePlay:
			if ( !JINGLE.IsPlaying() )
			{
				// Restores the configured volume saved when the jingle started, then goes back to
				// waiting for the next jingle.
				m_BGM.UpdateVolume( m_PrevBGMVol );
				m_Step = EJingle.eWait;
			}
			break;
		// =============カスタム追加ここまで=============
		}
	}

	private void OnApplicationPause( bool pauseStatus )
	{
		if ( ! ZALDENEXApp.IsReady )
			return;
		if ( BGM == null || SE == null )
			return;

		if ( pauseStatus )
		{
			SE.StopAll();

			// If the app pauses again while the fade-in is still running, the earlier saved volume
			// is kept instead of the partly faded one, and that coroutine is stopped.
			if ( !m_IsStop )
			{
				m_PrevBGMVol = BGM.GetPlayVolume();
			}
			else
			{
				// Stopping by name works because ResumeAudio is started with its name string.
				StopCoroutine( "ResumeAudio" );
			}

			m_PauseBGM = BGM.GetBGM();
			m_IsStop = true;

			m_BGMVol = 0.0f;
			BGM.UpdateVolume( m_BGMVol );
		}
		else
		{
			if( m_PauseBGM == SoundDefine.BGM.Max )
				return;

			StartCoroutine( "ResumeAudio" );
		}
	}

	IEnumerator ResumeAudio()
	{
		yield return new WaitForSeconds( 2.0f );

		// After a two-second wait the volume rises from zero by 0.005 per frame, so a saved 0.4
		// takes about 80 frames.
		while ( BGM.GetPlayVolume() < m_PrevBGMVol )
		{
			yield return null;

			m_BGMVol += 0.005f;
			BGM.UpdateVolume( m_BGMVol );
		}

		// m_IsStop stays true until the fade-in finishes, and the pause branch checks it.
		m_IsStop = false;
	}

	private enum EJingle
	{
		eWait,		// 待機中
		ePlay,		// 再生中
	}
}
