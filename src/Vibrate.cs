/*
 * Produces a sine shake along dir whose amplitude is multiplied by weakRate on every Update; the
 * shake stops once the amplitude falls below 0.01.
 */
using UnityEngine;

/// <summary>
/// カメラの揺れ。dir 方向に scale の振れ幅で揺れ、1フレームごとに weakRate 倍に弱まる。
/// term は揺れの速さ (1秒あたりの角速度, ラジアン)。
/// </summary>
public class Vibrate
{
	private const float STOP_SCALE = 0.01f;

	private Vector3 m_Dir = Vector3.zero;
	private float m_Scale = 0f;
	private float m_Term = 0f;
	private float m_WeakRate = 0f;
	private float m_Phase = 0f;

	public Vector3 Shake { get; private set; }

	public void Set( Vector3 dir, float scale, float term, float weakRate )
	{
		m_Dir = dir;
		m_Scale = scale;
		m_Term = term;
		m_WeakRate = weakRate;
		m_Phase = 0f;
		Shake = Vector3.zero;
	}

	public void Update()
	{
		if( m_Scale < STOP_SCALE ) {
			Shake = Vector3.zero;
			return;
		}
		m_Phase += m_Term * Time.deltaTime;
		Shake = m_Dir * ( m_Scale * Mathf.Sin( m_Phase ) );
		// E.g. scale 1 with weakRate 0.9 falls below 0.01 after 44 updates.
		m_Scale *= m_WeakRate;
	}
}
