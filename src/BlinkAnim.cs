/*
 * Makes the UISprites under this object blink. Start caches the sprites and sets m_Init, and only
 * after that does Update run a two-step cycle. Sprites keep their alpha for DISP_TIME_MAX, fade
 * linearly to zero over ALPHA_TIME_MAX, snap back to 1 and repeat.
 */
using UnityEngine;

/// <summary>
/// 点滅アニメ描画
/// </summary>
public class BlinkAnim : MonoBehaviour
{
	#region アニメ用定義
	public const float TEXT_ALPHA_RATIO = 5.0f;
	// 表示時間
	public const float DISP_TIME_MAX = 0.4f;
	// フェードアウト時間
	public const float ALPHA_TIME_MAX = 0.6f;
	// アニメ番号
	public enum EAnimStep
	{
		eDisp,	// 表示中
		eFade,	// フェードアウト中
	};
	#endregion

	UISprite[]	m_SpriteList;	// スプライトリスト
	bool		m_Init;
	float		m_Timer;		// タイマー
	EAnimStep	m_AnimStep;		// アニメ中であるか
	
	void Start()
	{
		// Collected once, from active children only by default, so sprites added later are not
		// blinked.
		m_SpriteList = transform.GetComponentsInChildren<UISprite>();
		m_Init = true;
	}

	void Update()
	{
		if( m_Init == false ) return;
		foreach( var elem in m_SpriteList )
		{
			// While any cached sprite is disabled the whole cycle pauses: the timer does not
			// advance and every alpha stays where it is.
			if( elem.enabled == false ) return;
		}
			
		m_Timer += Time.deltaTime;
		switch( m_AnimStep )
		{
		case EAnimStep.eDisp:
			if( m_Timer >= DISP_TIME_MAX )
			{
				// Time past the limit is dropped rather than carried into the next step.
				m_Timer = 0.0f;
				m_AnimStep = EAnimStep.eFade;
			}
			break;
		case EAnimStep.eFade:
			if( m_Timer >= ALPHA_TIME_MAX )
			{
				foreach( var elem in m_SpriteList )
				{
					elem.alpha = 1.0f;
				}
				m_Timer = 0.0f;
				m_AnimStep = EAnimStep.eDisp;
			}
			else
			{
				// Example: 0.3 s into the fade gives 1 - 0.3 / 0.6 = 0.5.
				float ratio = 1.0f - (m_Timer / ALPHA_TIME_MAX);
				foreach( var elem in m_SpriteList )
				{
					elem.alpha = ratio;
				}
			}
			break;
		}
	}
}
