/*
 * Init makes the white fade sprite fully transparent, if one is assigned.
 */
using UnityEngine;

/// <summary>
/// 白フェード。初期状態は透明。
/// </summary>
public class UIFlush : MonoBehaviour
{
	[SerializeField] private UISprite m_Sprite = null;

	public void Init()
	{
		if( m_Sprite != null ) m_Sprite.alpha = 0f;
	}
}
