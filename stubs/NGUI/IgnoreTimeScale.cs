// Stand-in for the NGUI UI plug-in: IgnoreTimeScale (a behaviour that measures time not slowed by Time.timeScale).
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mTimeDelta = 0f;

	/// <summary>
	/// Time passed during the last UpdateRealTimeDelta call, not scaled by Time.timeScale.
	/// </summary>
	public float realTimeDelta { get { return mTimeDelta; } }

	protected virtual void OnEnable ()
	{
		mTimeDelta = 0f;
	}

	/// <summary>
	/// Headless: the frame step of the engine's clock, unscaled, so paused games still animate
	/// and test runs stay deterministic.
	/// </summary>
	protected float UpdateRealTimeDelta ()
	{
		mTimeDelta = Mathf.Min(Time.unscaledDeltaTime, 1f);
		return mTimeDelta;
	}
}
