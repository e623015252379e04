/*
 * Plays a named Animation clip by writing its state time each frame from AppMng.DeltaTime instead
 * of leaving it to the animation's own clock. Init must supply the Animation first. Play records
 * the clip length and start time, and Update then advances, loops, or clamps and stops. Pause and
 * Resume only switch the step, which stops or resumes the time writes.
 */
using UnityEngine;

public class NonTimeScaleAnim : MonoBehaviour
{
	enum EStep
	{
		eStop, 
		ePlay, 
	};
	Animation			m_Anim;
	EStep				m_Step;
	string				m_Name = string.Empty;
	float				m_Length;
	float				m_Time;

	public void Init( Animation anim )
	{
		m_Anim = anim;
		m_Step = EStep.eStop;
	}

	public void Stop( string name )
	{
		m_Name = name;
		m_Anim[m_Name].time = 0.0f;
		m_Anim.Stop( m_Name );
		m_Step = EStep.eStop;
	}

	public void Pause( string name )
	{
		m_Name = name;
		m_Step = EStep.eStop;
	}

	/// <summary>
	/// Keeps the length and time from the last Play, even when given a different name.
	/// </summary>
	public void Resume( string name )
	{
		m_Name = name;
		m_Step = EStep.ePlay;
	}

	public void Play( string name )
	{
		Play( name, 0.0f );
	}

	public void Play( string name, float time )
	{
		m_Name = name;
		m_Length = m_Anim[m_Name].length;
		m_Time = time;
		m_Anim.Play( m_Name );
		m_Anim[m_Name].time = m_Time;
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
				{
					m_Time += AppMng.DeltaTime;
					// Example: length 2.0, time 1.9 and delta 0.2 give 2.1. A looping clip
					// restarts at 0 with the overshoot dropped; any other clip is held at 2.0 and
					// stops.
					if( m_Time > m_Length )
					{
						// The loop test reads the clip's wrapMode, not the state's.
						if( m_Anim[m_Name].clip.wrapMode == WrapMode.Loop )
						{
							m_Time = 0.0f;
							m_Anim[m_Name].time = m_Time;
						}
						else
						{
							m_Anim[m_Name].time = m_Length;
							m_Step = EStep.eStop;
						}
					}
					else
					{
						m_Anim[m_Name].time = m_Time;
					}
				}
				break;
			}
		}
	}
}
