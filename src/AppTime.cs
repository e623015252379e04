/*
 * Measures unscaled real seconds between frames: Start sets the baseline, then Update recomputes
 * DeltaTime only on its first call in each new frame.
 */
using UnityEngine;

public class AppTime
{
	public	float	DeltaTime{ get { return m_DeltaTime; } }
	public	float	RealTime{ get { return Time.realtimeSinceStartup; } }

	int		m_LastFrame;
	float	m_LastTime;
	float	m_DeltaTime;
	
	
	public	void	Start()
	{
		m_LastTime = RealTime;
		m_LastFrame = Time.frameCount;
	}

	public	void	Update()
	{
		var		nowFrame = Time.frameCount;
		if( nowFrame == m_LastFrame ) return;
		
		var		nowTime = RealTime;
		m_DeltaTime = nowTime - m_LastTime;
		m_LastTime = nowTime;
		m_LastFrame = nowFrame;
	}
}
