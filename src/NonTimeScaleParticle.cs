/*
 * Steps a ParticleSystem's time by AppMng.DeltaTime each frame, as NonTimeScaleAnim does for
 * clips. Play reads the duration and starts the system together with its children. Update clamps
 * at the duration and stops; there is no looping case, so a looping system also stops after one
 * duration.
 */
using UnityEngine;

public class NonTimeScaleParticle : MonoBehaviour
{
	enum EStep
	{
		eStop, 
		ePlay, 
	};
	ParticleSystem		m_Anim;
	EStep				m_Step;
	float				m_Length;
	float				m_Time;
	
	public void Init( ParticleSystem anim )
	{
		m_Anim = anim;
		m_Step = EStep.eStop;
	}

	public void Stop()
	{
		m_Anim.time = 0.0f;
		// The true argument also stops child systems; time is reset first so a later Play starts
		// from zero.
		m_Anim.Stop( true );
		m_Step = EStep.eStop;
	}

	public void Pause()
	{
		m_Step = EStep.eStop;
	}

	public void Resume()
	{
		m_Step = EStep.ePlay;
	}

	public void Play()
	{
		m_Length = m_Anim.duration;
		m_Time = 0.0f;
		m_Anim.Play( true );
		m_Anim.time = m_Time;
		m_Step = EStep.ePlay;
	}

	public bool IsPlaying()
	{
		return m_Step != EStep.eStop;
	}

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
		if( m_Anim )
		{
			switch( m_Step )
			{
			case EStep.eStop:
				break;
			case EStep.ePlay:
				m_Time += AppMng.DeltaTime;
				if( m_Time > m_Length )
				{
					m_Anim.time = m_Length;
					m_Step = EStep.eStop;
				}
				else
				{
					m_Anim.time = m_Time;
				}
				break;
			}
		}
	}
}
