using System;
using UnityEngine;

/// <summary>
/// The screen-covering model drawn by the fade camera. Fade(true) covers the screen from clear to
/// opaque, Fade(false) uncovers it from opaque to clear; DidEnd runs once when a fade finishes.
/// Time runs on AppMng.DeltaTime so a fade also finishes while the game is paused.
/// </summary>
public class FadeModel : MonoBehaviour
{
	private MeshRenderer	m_Renderer;
	private Color			m_Color = Color.black;
	private float			m_Alpha;
	private float			m_Time;
	private float			m_MaxTime;

	public Action	DidEnd { get; set; }
	public bool		isAnim { get; private set; }
	public bool		isAppear { get; private set; }

	// 色. Setting it changes the tint; the alpha is the fade's own.
	public Color _Color
	{
		get { return new Color( m_Color.r, m_Color.g, m_Color.b, m_Alpha ); }
		set
		{
			m_Color = value;
			Apply();
		}
	}

	public void Fade( bool appear, float time )
	{
		isAppear = appear;
		isAnim = true;
		m_Time = 0.0f;
		m_MaxTime = time;
		m_Alpha = appear ? 0.0f : 1.0f;
		Apply();
	}

	private void Apply()
	{
		if( m_Renderer == null )
		{
			m_Renderer = GetComponent<MeshRenderer>();
		}
		m_Renderer.material.color = _Color;
	}

	private void Update()
	{
		if( !isAnim )
			return;

		m_Time += AppMng.DeltaTime;
		float rate = ( m_MaxTime > 0.0f ) ? Mathf.Clamp( m_Time / m_MaxTime, 0.0f, 1.0f ) : 1.0f;
		m_Alpha = isAppear ? rate : 1.0f - rate;
		Apply();
		if( rate < 1.0f )
			return;

		isAnim = false;
		// Cleared before the call, so a handler set inside it (FadeCtrl.OutIn) waits for the next
		// fade.
		Action didEnd = DidEnd;
		DidEnd = null;
		if( didEnd != null )
		{
			didEnd();
		}
	}
}
