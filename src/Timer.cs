using UnityEngine;

/// <summary>
/// Counts up to Max seconds each time Update is called. A real-time timer advances by
/// AppMng.DeltaTime and keeps running while the game is paused (timeScale 0); otherwise it uses
/// Time.deltaTime.
/// </summary>
public class Timer
{
	bool	m_IsRealTime;
	float	m_Max;
	float	m_Time;

	public Timer() : this( false, 0.0f ) {}
	public Timer( float max ) : this( false, max ) {}
	public Timer( bool isRealTime, float max = 0.0f )
	{
		m_IsRealTime = isRealTime;
		Set( max );
	}

	public float Max { get { return m_Max; } }
	public bool End { get { return m_Time >= m_Max; } }
	// 経過率 0～1. A zero-length timer counts as finished.
	public float PastRate { get { return m_Max <= 0.0f ? 1.0f : Mathf.Clamp( m_Time / m_Max, 0.0f, 1.0f ); } }
	public float RestRate { get { return 1.0f - PastRate; } }

	public void Set( float max )
	{
		m_Max = max;
		m_Time = 0.0f;
	}

	public void Reset()
	{
		m_Time = 0.0f;
	}

	public void forceEnd()
	{
		m_Time = m_Max;
	}

	// 更新. Returns true once the time is up.
	public bool Update()
	{
		if( !End )
		{
			m_Time += m_IsRealTime ? AppMng.DeltaTime : Time.deltaTime;
		}
		return End;
	}
}
