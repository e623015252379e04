/*
 * Plays the hunt start animation for a 1.5 s countdown and toggles the aim stick sprite; after
 * Invalid, neither shows again.
 */
using UnityEngine;

/// <summary>
/// ハント開始の演出 ("START") と、開始後の照準スティック表示。
/// </summary>
public class UIGameStart : MonoBehaviour
{
	private const float PLAY_TIME = 1.5f;

	[SerializeField] private GameObject m_StartAnim = null;
	private UISprite m_Scoop;
	private float m_Time = 0f;
	private bool m_Invalid = false;

	public void Init( UISprite scoop )
	{
		m_Scoop = scoop;
		if( m_StartAnim != null ) m_StartAnim.SetActive( false );
		SetDisp( false );
	}

	public void Play()
	{
		// Once invalidated, Play does nothing, so the start animation cannot come back after the
		// hunt ends.
		if( m_Invalid ) return;
		if( m_StartAnim != null ) m_StartAnim.SetActive( true );
		m_Time = PLAY_TIME;
	}

	public bool IsPlaying()
	{
		return m_Time > 0f;
	}

	public void SetDisp( bool disp )
	{
		if( m_Scoop != null ) m_Scoop.enabled = disp && !m_Invalid;
	}

	/// <summary>終了後は表示しない</summary>
	public void Invalid()
	{
		m_Invalid = true;
		m_Time = 0f;
		if( m_StartAnim != null ) m_StartAnim.SetActive( false );
		SetDisp( false );
	}

	private void Update()
	{
		if( m_Time <= 0f ) return;
		// Counts down with AppMng.DeltaTime and hides the animation on the frame the time reaches
		// zero.
		m_Time -= AppMng.DeltaTime;
		if( m_Time <= 0f && m_StartAnim != null ) m_StartAnim.SetActive( false );
	}
}
