/*
 * Plays sound effects through a fixed pool of SoundDefine.SE_AUDIO_SRC_MAX SoundSESrc objects, all
 * on this GameObject, with clips loaded by index from SoundDefine.s_SE. Play takes the first
 * source that is not playing. Each source remembers the last SE set on it even after it finishes,
 * and the lookups by SE depend on that. Init must run before any other call.
 */
using UnityEngine;

public class SoundSE : MonoBehaviour
{
	//==================================================
	// メンバ変数
	//==================================================
	private AudioClip[] m_Clip;
	private SoundSESrc[] m_Src;

	//---------------------------------------------
	/**
	 *  初期化
	 */
	public void Init()
	{
		//アサインバンドルに安定的に対応する為、この方式に変更
		m_Clip = new AudioClip[ (int)SoundDefine.SE.Max ];
		for( int i = 0; i < m_Clip.Length; i++ )
		{
			// Clip i is loaded from "Sound/SE/" plus s_SE[i], so the SE enum and s_SE must stay in
			// the same order.
			m_Clip[ i ] = MCSceneAssets.Load(
				"Sound/SE/" + SoundDefine.s_SE[ i ], typeof( AudioClip ) ) as AudioClip;
		}

		m_Src = new SoundSESrc[ SoundDefine.SE_AUDIO_SRC_MAX ];
		for( int i = 0; i < m_Src.Length; i++ )
		{
			m_Src[ i ] = new SoundSESrc();
			m_Src[ i ].Init( gameObject );
		}
	}

	//---------------------------------------------
	/**
	 *  解放
	 */
	public void Dispose()
	{
		//-------------
		// ソース削除
		//-------------
		if( m_Src != null )
		{
			for( int i = 0; i < m_Src.Length; i++ )
			{
				if( m_Src[ i ] != null )
				{
					m_Src[ i ].Dispose();
					m_Src[ i ] = null;
				}
			}
			m_Src = null;
		}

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
					m_Clip[ i ] = null;
				}
			}
			m_Clip = null;
		}
	}

	//---------------------------------------------
	/**
	 *  再生
	 */
	public void Play( SoundDefine.SE se, bool loop = false, bool rewind = false )
	{
		if( rewind )
		{
			// Rewinding first stops every source still holding this SE, so one of them is free for
			// the new play.
			Stop( se );
		}

		//--------------------------
		// 空白になっているソース
		// を取得して再生
		//--------------------------
		SoundSESrc src = GetFreeSrc();
		// When all sources are busy the request is ignored and no playing source is interrupted.
		if( src != null )
		{
			src.Set( se, m_Clip[ (int)se ] );
			src.Play( loop );
		}
	}

	//---------------------------------------------
	/**
	 *  再生中のSE一覧
	 */
	public SoundDefine.SE[] SEList()
	{
		SoundDefine.SE[] list = new SoundDefine.SE[ m_Src.Length ];
		for( int i = 0; i < m_Src.Length; i++ )
		{
			list[ i ] = SoundDefine.SE.Max;
		}

		for( int i = 0; i < m_Src.Length; i++ )
		{
			// Each entry is overwritten with the last SE set on that source. A finished source
			// still reports its old SE, and only a never-used source reports SE.Max.
			list[ i ] = m_Src[ i ].GetSE();
		}

		return list;
	}

	//---------------------------------------------
	/**
	 *  指定したSEが再生中か
	 */
	public bool IsPlaying( SoundDefine.SE se )
	{
		foreach( var src in m_Src )
		{
			if( src.GetSE() == se )
			{
				// Only the first source whose last SE matches is checked, and its own playing
				// state is returned.
				return src.IsPlaying();
			}
		}

		// Returns false when no source has ever held this SE.
		return false;
	}

	//---------------------------------------------
	/**
	 *  再生中か
	 */
	public bool IsPlaying()
	{
		foreach( var src in m_Src )
		{
			if( src.IsPlaying() )
			{
				return true;
			}
		}

		return false;
	}

	//---------------------------------------------
	/**
	 *  個別音停止
	 */
	public void Stop( SoundDefine.SE se )
	{
		foreach( var src in m_Src )
		{
			// Every source whose last SE matches is stopped, so repeated plays of the same SE all
			// end.
			src.Stop( se );
		}
	}

	//---------------------------------------------
	/**
	 *  全音停止
	 */
	public void StopAll()
	{
		foreach( var src in m_Src )
		{
			src.Stop();
		}
	}

	//---------------------------------------------
	/**
	 *  音量更新
	 */
	public void UpdateVolume( float volume )
	{
		foreach( var src in m_Src )
		{
			src.UpdateVolume( volume );
		}
	}

	//---------------------------------------------
	/**
	 *  再生中のソースの数
	 */
	public int GetPlaySrcNum()
	{
		int num = 0;

		foreach( var src in m_Src )
		{
			if( src.IsPlaying() )
			{
				num += 1;
			}
		}

		return num;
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
	}

	//==================================================
	// 内部
	//==================================================
	//---------------------------------------------
	/**
	 *  空白ソースを取得
	 */
	private SoundSESrc GetFreeSrc()
	{
		// Sources are scanned in array order, so the lowest-index idle source is reused first.
		foreach( var src in m_Src )
		{
			if( !src.IsPlaying() )
			{
				return src;
			}
		}

		return null;
	}
}
