/*
 * Fades a GameObject's alpha in or out with a TweenAlpha component, which is added if missing.
 * Open tweens from 0 to 1 after the delay and Close tweens from 1 to 0 with no delay. When the
 * tween finishes, AnimEnd disables it and calls the end callback that the last Open or Close
 * stored.
 */
using System;
using UnityEngine;

public class PopupAlpTween : MonoBehaviour
{
public float m_fDuration = 0.2f;

public float alpha
{ 
		get { return GetTA().alpha; }	
		set { GetTA().alpha = value; }
}

public float duration
{ 
		get { return m_fDuration; }	
		set { m_fDuration = value; }
}

public float m_fDelay = 0.0f;

public float delay
{ 
		get { return m_fDelay; }	
		set { m_fDelay = value; }
}
	
public bool START_ALPHA_ANIM = false;
private bool	m_bInit = false;
	
public System.Action m_DidOpenEnd;
public System.Action m_DidCloseEnd;

void Start()
{
	Init();
}

public void Init()
{
	if(m_bInit){ return; }
	
	TweenAlpha ta = GetTA();
	// With START_ALPHA_ANIM off, the tween stays disabled until Open or Close.
	ta.enabled = START_ALPHA_ANIM;
	ta.duration = duration;
	ta.style = UITweener.Style.Once;
	ta.eventReceiver = this.gameObject;
	// When the tween finishes, it calls AnimEnd by name on this object.
	ta.callWhenFinished = "AnimEnd";
	
	if(START_ALPHA_ANIM)
	{
		Open();
	}
		
	m_bInit = true;	
}

public void Open()
{
	Open( null );
}

public void Open( System.Action didOpenEnd )
{
	// Each call clears the other direction's callback, so AnimEnd runs only the one for the
	// current fade.
	m_DidOpenEnd = didOpenEnd;
	m_DidCloseEnd = null;
	
	TweenAlpha ta = this.GetComponent<TweenAlpha>();
	if( ta == null )
	{
		Init();
		ta = GetTA();
	}
	
	ta.enabled = true;
	ta.from = 0.0f;
	ta.to = 1.0f;
	ta.delay = delay;
	ta.duration = duration;
	
	ta.Reset();
	ta.Play(true);
}


public void Close()
{
	Close( null );
}

public void Close( System.Action didCloseEnd )
{
	m_DidOpenEnd = null;
	m_DidCloseEnd = didCloseEnd;
	
	TweenAlpha ta = GetTA();
	ta.enabled = true;
	ta.from = 1.0f;
	ta.to = 0.0f;
	// Close skips the delay but keeps whatever duration was set last.
	ta.delay = 0.0f;
	
	ta.Reset();
	ta.Play(true);
}

public void AnimEnd()
{
	TweenAlpha ta = GetTA();
	ta.enabled = false;
	
	if( m_DidOpenEnd != null ){
		m_DidOpenEnd();
	}
	
	if( m_DidCloseEnd != null ){
		m_DidCloseEnd();
	}
}

private TweenAlpha GetTA()
{
	TweenAlpha ta = this.GetComponent<TweenAlpha>();
	if( ta == null )
	{
		ta = this.gameObject.AddComponent<TweenAlpha>();
	}
	return ta;
}
}
