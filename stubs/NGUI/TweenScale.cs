// Stand-in for the NGUI UI plug-in: TweenScale (tweens the object's local scale).
using UnityEngine;

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		scale = from * (1f - factor) + to * factor;
	}

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		return Setup(comp, duration, comp.scale, scale);
	}

	/// <summary>
	/// Begin with an explicit start scale instead of the current one.
	/// </summary>
	public static TweenScale Begin (GameObject go, float duration, Vector3 scale, Vector3 fromScale)
	{
		return Setup(UITweener.Begin<TweenScale>(go, duration), duration, fromScale, scale);
	}

	static TweenScale Setup (TweenScale comp, float duration, Vector3 fromScale, Vector3 toScale)
	{
		comp.from = fromScale;
		comp.to = toScale;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
