/*
 * Shows a sprite at full opacity for one second after Disp, then fades it linearly to transparent
 * over another second and disables it. Update runs this as a three-state timer, and Init must run
 * first to fetch the sprite and hide it.
 */
using UnityEngine;

public class UIBossAppTxt : MonoBehaviour 
{
	const float	DISP_TIME		= 1.0f;
	const float	ALPHA_OUT_TIME	= 1.0f;
	enum EStep
	{
		eWait,
		eDisp,
		eAlphaOut,
	}
	UISprite	m_UISprite;
	EStep		m_Step;
	float		m_Time;

	public void Init()
	{
		m_UISprite = this.GetComponent<UISprite>();
		m_UISprite.enabled = false;
		m_Step = EStep.eWait;
	}

	public void Disp()
	{
		m_UISprite.enabled = true;
		m_UISprite.alpha = 1.0f;
		m_Time = DISP_TIME;
		m_Step = EStep.eDisp;
	}

	void Start () 
	{
	
	}                      	

	void Update () 
	{
		switch (m_Step)
		{
		case EStep.eWait:
			break;

		case EStep.eDisp:
			m_Time -= Time.deltaTime;
			if( m_Time < 0 )
			{
				// The same timer is refilled for the fade, so any overshoot from the display phase
				// is dropped.
				m_Time = ALPHA_OUT_TIME;
				m_Step = EStep.eAlphaOut;
			}
			break;
	
		case EStep.eAlphaOut:
			m_Time -= Time.deltaTime;
			if( m_Time < 0 )
			{
				m_UISprite.enabled = false;
				m_Step = EStep.eWait;
			}else{
				// Alpha is the time left divided by the fade length; for example, 0.25 s left
				// gives alpha 0.25.
				float alpha = m_Time / ALPHA_OUT_TIME;
				m_UISprite.alpha = alpha;
			}
			break;
		}
	}
}
