/*
 * Wraps one AudioSource added to a given GameObject, together with the SE last assigned to it, so
 * SoundSE can find, stop and report sources by that SE.
 */
using UnityEngine;

/**
 *  SE再生ソース
 *  １つのクリップを再生するためのソース
 */
public class SoundSESrc
{
	//==================================================
	// メンバ変数
	//==================================================
	private AudioSource m_Src;
	/// <summary>
	/// SE.Max means no SE has been set on this source yet.
	/// </summary>
	private SoundDefine.SE m_SE = SoundDefine.SE.Max;

	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init( GameObject go )
	{
		m_SE = SoundDefine.SE.Max;
		m_Src = go.AddComponent< AudioSource >();
	}

	//---------------------------------------------
	/**
	 *  解放
	 */
	public void Dispose()
	{
		// Only the reference is dropped; the AudioSource component stays on the GameObject.
		m_Src = null;
	}

	//---------------------------------------------
	/**
	 *  取得
	 */
	public SoundDefine.SE GetSE()
	{
		return m_SE;
	}

	//---------------------------------------------
	/**
	 *  再生中か
	 */
	public bool IsPlaying()
	{
		if( m_Src.isPlaying )
		{
			return true;
		}

		return false;
	}

	//---------------------------------------------
	/**
	 *  セット
	 */
	public void Set( SoundDefine.SE se, AudioClip clip )
	{
		// m_SE keeps this value after playback ends, until the next Set call.
		m_SE = se;
		m_Src.clip = clip;
	}

	//---------------------------------------------
	/**
	 *  再生
	 */
	public void Play( bool loop )
	{
		m_Src.loop = loop;
		m_Src.Play();
	}

	//---------------------------------------------
	/**
	 *  停止
	 */
	public void Stop()
	{
		if( m_Src.isPlaying )
		{
			m_Src.Stop();
		}
	}

	//---------------------------------------------
	/**
	 *  個別音停止
	 */
	public void Stop( SoundDefine.SE se )
	{
		// Compares against the last assigned SE, so a matching source that has already finished is
		// left as it is.
		if( m_SE == se )
		{
			Stop();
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
}
