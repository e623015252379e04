/*
 * Runs a timed vortex twist on a target camera. Twist attaches a fresh VortexEffect and arms the
 * timer. OnGUI then drives the angle from start to end by the timer's progress and removes the
 * effect once the timer ends. Dispose removes it early.
 */
using UnityEngine;

public class CameraEffect : MonoBehaviour
{
	public GameObject	TargetCamera;
	VortexEffect		m_Twist = null;
	float				m_TwistAngle_Start;
	float				m_TwistAngle_End;
	Timer				m_TwistTimer = new Timer ( false );
	
	public void Twist( float time, float start = 0.0f, float end = 360.0f )
	{
		if( TargetCamera != null )
		{
			// Unity's Destroy takes effect at the end of the frame, so the old and new components
			// coexist briefly; m_Twist refers only to the new one.
			var comp = TargetCamera.GetComponent<VortexEffect>();
			if( comp != null ) Destroy( comp );

			m_Twist = TargetCamera.AddComponent<VortexEffect>();
			m_Twist.shader = Shader.Find("Hidden/Twist Effect");
			m_Twist.radius.Set(1f, 1f);
			m_Twist.angle = 0f;

			m_TwistTimer.Set ( time );
			m_TwistAngle_Start = start;
			m_TwistAngle_End = end;
		}
	}

	public void Dispose()
	{
		EndTwist ();
	}

	private void EndTwist()
	{
		Destroy ( m_Twist );
		m_Twist = null;
	}
	
	void OnGUI()
	{
		if( m_Twist != null )
		{
			m_TwistTimer.Update();
			// Linear interpolation: with start 0, end 360 and PastRate 0.25 the angle is 90.
			m_Twist.angle = m_TwistTimer.PastRate * ( m_TwistAngle_End - m_TwistAngle_Start ) + m_TwistAngle_Start;
			if ( m_TwistTimer.End )
			{
				EndTwist ();
			}
		}
	}
}
