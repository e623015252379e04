// Stand-in for the NGUI UI plug-in: UIButtonColor (colours the target widget of a button; no colour tween headless).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;

	protected Color mColor = Color.white;
	protected bool mStarted = false;

	/// <summary>
	/// The colour the target widget had when the button started.
	/// </summary>
	public Color defaultColor
	{
		get { Init(); return mColor; }
		set { Init(); mColor = value; }
	}

	void Start ()
	{
		Init();
	}

	protected void Init ()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget widget = NGUITools.Find<UIWidget>(tweenTarget);
		if (widget != null) mColor = widget.color;
	}

	protected void SetColor (Color c)
	{
		UIWidget widget = NGUITools.Find<UIWidget>(tweenTarget);
		if (widget != null) widget.color = c;
	}
}
