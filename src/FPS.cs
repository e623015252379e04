/*
 * GfxFPSAverage counts frames over windows of at least one second of AppMng.DeltaTime and
 * publishes that count. GfxFPSCtrl feeds it one Update per frame.
 */
using UnityEngine;

public class GfxFPSAverage
{
	private int		m_FPSAveCount;
	private float	m_FPSAveTime;
	private float	m_FPSAve;

	public string	Average {get{ return m_FPSAve.ToString("0.0"); }}

	public void Init()
	{
		m_FPSAveCount = 0;
		m_FPSAveTime = 0.0f;
		m_FPSAve = 0.0f;
	}

	public void Dispose()
	{}
	
	public void Update()
	{
		m_FPSAveTime += AppMng.DeltaTime;
		m_FPSAveCount++;
		// The result is a whole frame count, so Average reads like "60.0"; time beyond one second
		// is dropped, not carried over.
		if( m_FPSAveTime >= 1.0f )
		{
			m_FPSAve = m_FPSAveCount;
			m_FPSAveTime = 0.0f;
			m_FPSAveCount = 0;
		}
	}
}

public class GfxFPSCtrl : MonoBehaviour
{
	private GfxFPSAverage	m_Averate = new GfxFPSAverage();
	
	public void Init()
	{
		m_Averate.Init();
	}

	void Start()
	{
	}
		
	void Update()
	{
		m_Averate.Update();
	}
}
