using UnityEngine;

/// <summary>
/// Plays one looping BGM at a time. Asking for another BGM while one plays fades the current one
/// out first; the new one starts when the fade ends.
/// </summary>
public class SoundBGM : MonoBehaviour
{
	private const float CHANGE_FADE_TIME = 0.5f;	// 曲切り替え時のフェード時間
	private const float STOP_FADE_TIME = 1.0f;		// 停止時のフェード時間

	private AudioClip[] m_Clip;
	private AudioSource m_Src;
	private SoundBGMFadeOut m_FadeOut;

	private SoundDefine.BGM m_BGM = SoundDefine.BGM.Max;		// 再生中
	private SoundDefine.BGM m_NextBGM = SoundDefine.BGM.Max;	// フェード後に再生
	private float m_Volume = 1.0f;								// 設定音量

	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init()
	{
		m_Clip = new AudioClip[ (int)SoundDefine.BGM.Max ];
		for( int i = 0; i < m_Clip.Length; i++ )
		{
			m_Clip[ i ] = MCSceneAssets.Load( "Sound/BGM/" + SoundDefine.s_BGM[ i ], typeof( AudioClip ) ) as AudioClip;
		}

		m_Src = gameObject.AddComponent<AudioSource>();
		m_Src.loop = true;

		m_FadeOut = gameObject.AddComponent<SoundBGMFadeOut>();
		m_FadeOut.Init( m_Src, GetVolume, DidFadeOutEnd );
	}

	//---------------------------------------------
	/**
	 *  解放
	 */
	public void Final()
	{
		if( m_FadeOut != null )
		{
			m_FadeOut.Dispose();
			m_FadeOut = null;
		}
		if( m_Src != null )
		{
			m_Src.Stop();
			m_Src = null;
		}
		if( m_Clip != null )
		{
			for( int i = 0; i < m_Clip.Length; i++ )
			{
				if( m_Clip[ i ] != null )
				{
					Resources.UnloadAsset( m_Clip[ i ] );
					m_Clip[ i ] = null;
				}
			}
			m_Clip = null;
		}
		m_BGM = SoundDefine.BGM.Max;
		m_NextBGM = SoundDefine.BGM.Max;
	}

	//---------------------------------------------
	/**
	 *  再生. The same BGM already playing is left alone.
	 */
	public void Play( SoundDefine.BGM bgm )
	{
		if( m_Src.isPlaying && m_FadeOut.IsWait() )
		{
			if( bgm == m_BGM )
				return;

			m_NextBGM = bgm;
			m_FadeOut.FadeOut( CHANGE_FADE_TIME );
			return;
		}

		if( !m_FadeOut.IsWait() )
		{
			// フェード中は終了後に再生
			m_NextBGM = bgm;
			return;
		}

		PlayImmediately( bgm );
	}

	//---------------------------------------------
	/**
	 *  停止
	 */
	public void Stop( bool immediately )
	{
		m_NextBGM = SoundDefine.BGM.Max;
		if( immediately || !m_Src.isPlaying )
		{
			// A fade still running ends on the stopped source and restores the volume.
			m_Src.Stop();
			m_BGM = SoundDefine.BGM.Max;
			return;
		}
		if( m_FadeOut.IsWait() )
		{
			m_FadeOut.FadeOut( STOP_FADE_TIME );
		}
	}

	//---------------------------------------------
	/**
	 *  再生中のBGM(なければMax)
	 */
	public SoundDefine.BGM GetBGM()
	{
		return m_BGM;
	}

	//---------------------------------------------
	/**
	 *  再生音量取得
	 */
	public float GetPlayVolume()
	{
		return m_Src.volume;
	}

	//---------------------------------------------
	/**
	 *  音量変更
	 */
	public void UpdateVolume( float volume )
	{
		m_Volume = volume;
		m_Src.volume = volume;
	}

	private float GetVolume()
	{
		return m_Volume;
	}

	private void PlayImmediately( SoundDefine.BGM bgm )
	{
		m_BGM = bgm;
		m_Src.clip = m_Clip[ (int)bgm ];
		m_Src.volume = m_Volume;
		m_Src.Play();
	}

	private void DidFadeOutEnd()
	{
		m_BGM = SoundDefine.BGM.Max;
		if( m_NextBGM != SoundDefine.BGM.Max )
		{
			SoundDefine.BGM next = m_NextBGM;
			m_NextBGM = SoundDefine.BGM.Max;
			PlayImmediately( next );
		}
	}
}
