using UnityEngine;

/// <summary>
/// 描画管理. Finds the fade and the camera effect of the running scenes, and counts the card
/// textures a screen waits for before it opens.
/// </summary>
public class GraphicsMng
{
	private static GraphicsMng ms_Inst = null;
	public static GraphicsMng Inst
	{
		get
		{
			if( ms_Inst == null )
			{
				ms_Inst = new GraphicsMng();
			}
			return ms_Inst;
		}
	}

	private FadeCtrl		m_Fade;
	private CameraEffect	m_CameraEffect;
	private int				m_CardTexLoaded;
	private int				m_CardTexMax;

	// フェード. FadeCtrl keeps itself across scenes; it is looked up again once destroyed.
	public FadeCtrl Fade
	{
		get
		{
			if( m_Fade == null )
			{
				m_Fade = Object.FindObjectOfType( typeof( FadeCtrl ) ) as FadeCtrl;
			}
			return m_Fade;
		}
	}

	// カメラ演出(シーンごと)
	public CameraEffect CameraEffect
	{
		get
		{
			if( m_CameraEffect == null )
			{
				m_CameraEffect = Object.FindObjectOfType( typeof( CameraEffect ) ) as CameraEffect;
			}
			return m_CameraEffect;
		}
	}

	//---------------------------------------------
	/**
	 *  カードテクスチャ読み込み数
	 */
	public void ClearCardTexLoader()
	{
		m_CardTexLoaded = 0;
	}

	public void SetCountMax( int max )
	{
		m_CardTexMax = max;
	}

	public void IncrementLoadedCounter()
	{
		m_CardTexLoaded++;
	}

	public bool isEndedCardTexLoad()
	{
		return m_CardTexLoaded >= m_CardTexMax;
	}
}
