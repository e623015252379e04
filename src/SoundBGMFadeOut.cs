using System;
using UnityEngine;

/// <summary>
/// Lowers one AudioSource to silence over a given time, then stops it. The time runs on
/// AppMng.DeltaTime, so a fade also finishes while the game is paused.
/// </summary>
public class SoundBGMFadeOut : MonoBehaviour
{
	private AudioSource		m_Src;
	private Func<float>		m_RestoreVolume;	// 停止後に戻す音量(nullなら0のまま)
	private Action			m_DidEnd;

	private bool	m_IsFade;
	private float	m_Time;
	private float	m_MaxTime;
	private float	m_StartVolume;

	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init( AudioSource src, Func<float> restoreVolume, Action didEnd )
	{
		m_Src = src;
		m_RestoreVolume = restoreVolume;
		m_DidEnd = didEnd;
		m_IsFade = false;
	}

	//---------------------------------------------
	/**
	 *  解放
	 */
	public void Dispose()
	{
		m_IsFade = false;
		m_Src = null;
		m_RestoreVolume = null;
		m_DidEnd = null;
	}

	//---------------------------------------------
	/**
	 *  フェードアウト開始. A fade already running restarts from the current volume.
	 */
	public void FadeOut( float time )
	{
		m_StartVolume = m_Src.volume;
		m_MaxTime = time;
		m_Time = 0.0f;
		m_IsFade = true;
	}

	//---------------------------------------------
	/**
	 *  フェードしていないか
	 */
	public bool IsWait()
	{
		return !m_IsFade;
	}

	private void Update()
	{
		if( !m_IsFade )
			return;

		m_Time += AppMng.DeltaTime;
		float rate = ( m_MaxTime > 0.0f ) ? Mathf.Clamp( m_Time / m_MaxTime, 0.0f, 1.0f ) : 1.0f;
		m_Src.volume = m_StartVolume * ( 1.0f - rate );
		if( rate < 1.0f )
			return;

		// フェード終了
		m_IsFade = false;
		m_Src.Stop();
		if( m_RestoreVolume != null )
		{
			m_Src.volume = m_RestoreVolume();
		}
		if( m_DidEnd != null )
		{
			m_DidEnd();
		}
	}
}
