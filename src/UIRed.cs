/*
 * Blinks a red overlay while visible. It hides the overlay during card-get, and for good after
 * Invalid. The sprite is enabled only when all three flags allow it.
 */
using UnityEngine;

/// <summary>
/// 攻撃された時の赤フェード (点滅)。カード獲得中は隠し、終われば戻す。Invalid 後は出ない。
/// </summary>
public class UIRed : MonoBehaviour
{
	private const float BLINK_SPEED = 3.0f;
	private const float ALPHA_MAX = 0.6f;

	[SerializeField] private UISprite m_Sprite = null;
	private bool m_Visible = false;
	private bool m_CardGet = false;
	private bool m_Invalid = false;
	private float m_Time = 0f;

	public void Init()
	{
		Invisible();
	}

	public void Visible()
	{
		m_Visible = true;
		m_CardGet = false;
		m_Time = 0f;
	}

	public void Invisible()
	{
		m_Visible = false;
		m_CardGet = false;
		Apply();
	}

	/// <summary>カード獲得演出の間だけ隠す</summary>
	public void CardGetInvisible()
	{
		m_CardGet = true;
		Apply();
	}

	public void Invalid()
	{
		m_Invalid = true;
		Apply();
	}

	private void Apply()
	{
		if( m_Sprite != null ) m_Sprite.enabled = m_Visible && !m_CardGet && !m_Invalid;
	}

	private void Update()
	{
		// The card-get hide ends by itself once the scene no longer reports card-get.
		if( m_CardGet && SceneHunt.SharedInstance != null && !SceneHunt.SharedInstance.IsCardGet ) m_CardGet = false;
		Apply();
		if( m_Sprite == null || !m_Sprite.enabled ) return;
		m_Time += AppMng.DeltaTime;
		// Alpha rises from 0 to 0.6 over 1/3 s and falls back; e.g. at m_Time 0.1 it is 0.3 × 0.6
		// = 0.18.
		m_Sprite.alpha = Mathf.PingPong( m_Time * BLINK_SPEED, 1f ) * ALPHA_MAX;
	}
}
