/*
 * Plays one-shot jingles on a single non-looping AudioSource, using clips loaded by index from
 * SoundDefine.s_JINGLE. Stop either cuts the sound at once or fades it out through a
 * SoundBGMFadeOut component. A pending stop is kept in m_Stop until StopImmediately or the fade's
 * end callback clears it. Init must run before any other call, because the source and the fade
 * component are created there.
 */
using UnityEngine;

public class SoundJINGLE : MonoBehaviour
{
	//==================================================
	// メンバ変数
	//==================================================
	private AudioClip[] m_Clip;
	private AudioSource m_Src;
	private SoundBGMFadeOut m_FadeOut;

	private bool m_Stop;
	// =============カスタム追加ここから=============
	//ジングルでのNowLoadingとupdata関数でルーチン処理の不整合が発生している為対応
	private SoundDefine.JINGLE m_JINGLE = SoundDefine.JINGLE.Max;
	// =============カスタム追加ここまで=============

	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init()
	{
		//アサインバンドルに安定的に対応する為、この方式に変更
		m_Clip = new AudioClip[ (int)SoundDefine.JINGLE.Max ];
		for( int i = 0; i < m_Clip.Length; i++ )
		{
			// Entry i of the JINGLE enum pairs with the name s_JINGLE[i] under "Sound/JINGLE/", so
			// the two must stay in the same order.
			m_Clip[ i ] = MCSceneAssets.Load( "Sound/JINGLE/" +
					SoundDefine.s_JINGLE[ i ], typeof( AudioClip ) ) as AudioClip;
		}

		// =============カスタム追加ここから=============
		//ジングルでのNowLoadingとupdata関数でルーチン処理の不整合が発生している為対応
		m_JINGLE = SoundDefine.JINGLE.Max;
		// =============カスタム追加ここまで=============

		m_Src = gameObject.AddComponent<AudioSource>();
		m_Src.loop = false;

		m_FadeOut = gameObject.AddComponent<SoundBGMFadeOut>();
		// DidFadeOutEnd is passed as the completion callback, and that is how a finished fade
		// clears m_Stop.
		m_FadeOut.Init( m_Src, null, DidFadeOutEnd );
	}

	//---------------------------------------------
	/**
	 *  解放（外部呼び出し）
	 */
	public void Dispose()
	{
		//---------------------
		// フェードアウト
		//---------------------
		if( m_FadeOut != null )
		{
			m_FadeOut.Dispose();
			m_FadeOut = null;
		}

		//-------------
		// ソース削除
		//-------------
		m_Src = null;	// Sound破棄前にリセット

		//-------------
		// アセット解放
		//-------------
		if( m_Clip != null )
		{
			for( int i = 0; i < m_Clip.Length; i++ )
			{
				if( m_Clip[ i ] != null )
				{
					Resources.UnloadAsset( m_Clip[ i ] );
					m_Clip[ i ] = null;		// リセット
				}
			}
			m_Clip = null;
		}
	}

	//---------------------------------------------
	/**
	 *  再生
	 */
	public void Play( SoundDefine.JINGLE jingle )
	{
		// Jingles follow the SE volume setting, not the BGM volume setting.
		UpdateVolume( ZALDENEXApp.SharedInstance.LocalData.Config.SEVol );
		PlayImmidiately( jingle );
	}

	//---------------------------------------------
	/**
	 *  停止
	 */
	public void Stop( bool immdediately = false, float time = 1.0f )
	{
		m_Stop = true;

		if( immdediately )
		{
			StopImmediately();
		}
		else
		{
			m_FadeOut.FadeOut( time );
		}
	}

	//---------------------------------------------
	/**
	 *  音量変更
	 */
	public void UpdateVolume( float volume )
	{
		m_Src.volume = volume;
	}

	//---------------------------------------------
	/**
	 *  ジングル取得
	 */
	public SoundDefine.JINGLE GetJINGLE()
	{
		return m_JINGLE;
	}

	//---------------------------------------------
	/**
	 *  再生中か
	 */
	public bool IsPlaying()
	{
		return m_Src.isPlaying;
	}

	//---------------------------------------------
	/**
	 *  再生音量取得
	 */
	public float GetPlayVolume()
	{
		return m_Src.volume;
	}

	//==================================================
	// Unity
	//==================================================
	//---------------------------------------------
	/**
	 *  起動時呼び出し
	 */
	private void Start()
	{
	}

	//---------------------------------------------
	/**
	 *  毎フレーム呼び出し
	 */
	private void Update()
	{
		// While a stop is pending and the fader is idle, a one-second fade is started again on
		// each such frame.
		if( m_FadeOut.IsWait() && m_Stop )
		{
			// フェードアウト開始
			m_FadeOut.FadeOut( 1.0f );
		}
	}

	//==================================================
	// 内部
	//==================================================
	//---------------------------------------------
	/**
	 *  即時再生
	 */
	private void PlayImmidiately( SoundDefine.JINGLE jingle )
	{
		// =============カスタム追加ここから=============
		//ジングルでのNowLoadingとupdata関数でルーチン処理の不整合が発生している為対応
		m_JINGLE = jingle;
		// =============カスタム追加ここまで=============
		m_Src.clip = m_Clip[ (int)m_JINGLE ];
		m_Src.Play();
	}

	//---------------------------------------------
	/**
	 *  即時停止
	 */
	public void StopImmediately()
	{
		// Clearing m_Stop here stops Update from starting a fade on a source that has already been
		// stopped.
		m_Stop = false;
		m_Src.Stop();
	}

	//---------------------------------------------
	/**
	 *  フェードアウト終了時
	 */
	private void DidFadeOutEnd()
	{
		m_Stop = false;
	}
}
