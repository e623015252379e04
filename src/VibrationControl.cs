/*
 * Records only whether the device counts as vibrating, in one lazily made shared instance, timed
 * with unscaled real time.
 */
using UnityEngine;

/// <summary>
/// 端末の振動。この端末には振動モーターが無いので、振動中かどうか (オン/オフ) だけを持つ。
/// ループ指定の振動は次の振動まで続く。
/// </summary>
public class VibrationControl
{
	private static VibrationControl ms_Inst = null;

	private float m_EndTime = 0f;
	private bool m_IsLoop = false;

	public static VibrationControl Open()
	{
		if( ms_Inst == null ) ms_Inst = new VibrationControl();
		return ms_Inst;
	}

	public bool IsVibrating
	{
		get { return m_IsLoop || Time.realtimeSinceStartup < m_EndTime; }
	}

	public void PlayVibration( VibrationDefine.Vibration type, bool isLoop )
	{
		m_IsLoop = isLoop;
		// TIME is indexed in enum order, so Long gives now plus 1.0 seconds.
		m_EndTime = Time.realtimeSinceStartup + VibrationDefine.TIME[(int)type];
	}
}
