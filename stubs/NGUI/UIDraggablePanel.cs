// Stand-in for the NGUI UI plug-in: UIDraggablePanel (scrolls a clipped panel by moving it and its clip window; widgets count as points, springs end at once).
using UnityEngine;

public class UIDraggablePanel : IgnoreTimeScale
{
	public delegate void OnDragFinished ();

	public bool restrictWithinPanel = true;
	public Vector3 scale = new Vector3(1f, 1f, 0f);
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public OnDragFinished onDragFinished;

	UIPanel mPanel;
	bool mStartSaved = false;
	Vector3 mStartPos;
	Vector4 mStartClip;
	bool mPressed = false;
	bool mDragStarted = false;
	UIButtonScale[] mButtonScales;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	void Awake ()
	{
		SaveStart();
	}

	// The position and clip window the panel had at the start: where ResetPosition returns it.
	void SaveStart ()
	{
		if (mStartSaved || panel == null) return;
		mStartSaved = true;
		mStartPos = transform.localPosition;
		mStartClip = panel.clipRange;
	}

	/// <summary>
	/// True while a press on the panel's contents has turned into a drag.
	/// </summary>
	public bool isDragging ()
	{
		return mPressed && mDragStarted;
	}

	/// <summary>
	/// Takes over the UIButtonScale components under the panel: a drag stops their press
	/// animation, so buttons do not stay grown while the list scrolls.
	/// </summary>
	public void RepossessionUIButtonScale ()
	{
		mButtonScales = GetComponentsInChildren<UIButtonScale>(true);
	}

	/// <summary>
	/// Moves the contents by the offset; the clip window moves the other way so the view stays put.
	/// </summary>
	public void MoveRelative (Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel == null) return;
		Vector4 cr = panel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		panel.clipRange = cr;
		UpdateScrollbars(false);
	}

	/// <summary>
	/// Puts the panel back where it started.
	/// </summary>
	public void ResetPosition ()
	{
		SaveStart();
		if (!mStartSaved) return;
		transform.localPosition = mStartPos;
		panel.clipRange = mStartClip;
		UpdateScrollbars(false);
	}

	// Bounds of the widgets under the panel, in the panel's space.
	bool CalculateBounds (out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i)
		{
			Vector3 p = transform.InverseTransformPoint(widgets[i].transform.position);
			min = Vector2.Min(min, new Vector2(p.x, p.y));
			max = Vector2.Max(max, new Vector2(p.x, p.y));
		}
		return widgets.Length > 0;
	}

	/// <summary>
	/// Moves the contents back inside the clip window when they were dragged past an edge.
	/// True when a move was needed.
	/// </summary>
	public bool RestrictWithinBounds (bool instant)
	{
		Vector2 min, max;
		if (panel == null || panel.clipping == UIDrawCall.Clipping.None || !CalculateBounds(out min, out max)) return false;
		Vector4 clip = panel.clipRange;
		Vector2 areaMin = new Vector2(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f);
		Vector2 areaMax = new Vector2(clip.x + clip.z * 0.5f, clip.y + clip.w * 0.5f);
		// Contents larger than the window may move by the difference.
		float diffX = (max.x - min.x) - (areaMax.x - areaMin.x);
		float diffY = (max.y - min.y) - (areaMax.y - areaMin.y);
		if (diffX > 0f) { areaMin.x -= diffX; areaMax.x += diffX; }
		if (diffY > 0f) { areaMin.y -= diffY; areaMax.y += diffY; }
		Vector3 offset = Vector3.zero;
		if (min.x < areaMin.x) offset.x += areaMin.x - min.x;
		if (max.x > areaMax.x) offset.x -= max.x - areaMax.x;
		if (min.y < areaMin.y) offset.y += areaMin.y - min.y;
		if (max.y > areaMax.y) offset.y -= max.y - areaMax.y;
		if (scale.x == 0f) offset.x = 0f;
		if (scale.y == 0f) offset.y = 0f;
		if (offset.magnitude <= 0.001f) return false;
		MoveRelative(offset);
		return true;
	}

	/// <summary>
	/// Sets the scroll bars from where the clip window lies over the contents.
	/// </summary>
	public void UpdateScrollbars (bool recalculateBounds)
	{
		Vector2 min, max;
		if (horizontalScrollBar == null && verticalScrollBar == null) return;
		if (panel == null || !CalculateBounds(out min, out max)) return;
		Vector4 clip = panel.clipRange;
		UpdateBar(horizontalScrollBar, (clip.x - clip.z * 0.5f) - min.x, max.x - (clip.x + clip.z * 0.5f), clip.z);
		UpdateBar(verticalScrollBar, max.y - (clip.y + clip.w * 0.5f), (clip.y - clip.w * 0.5f) - min.y, clip.w);
	}

	// before/after: how far the contents reach past the window's start (left/top) and end edges.
	static void UpdateBar (UIScrollBar sb, float before, float after, float viewSize)
	{
		if (sb == null) return;
		before = Mathf.Max(0f, before);
		after = Mathf.Max(0f, after);
		float hidden = before + after;
		sb.scrollValue = (hidden > 0.001f) ? before / hidden : 0f;
		sb.barSize = (viewSize + hidden > 0f) ? viewSize / (viewSize + hidden) : 1f;
	}

	/// <summary>
	/// A press on the contents begins; its release ends a drag and pulls the contents back in.
	/// </summary>
	public void Press (bool pressed)
	{
		if (!enabled || !NGUITools.GetActive(gameObject)) return;
		if (pressed)
		{
			mPressed = true;
			mDragStarted = false;
			return;
		}
		mPressed = false;
		mDragStarted = false;
		if (restrictWithinPanel && panel != null && panel.clipping != UIDrawCall.Clipping.None) RestrictWithinBounds(false);
		if (onDragFinished != null) onDragFinished();
	}

	/// <summary>
	/// Follows the current touch's movement (one screen pixel is one UI unit headless).
	/// </summary>
	public void Drag ()
	{
		if (!enabled || !NGUITools.GetActive(gameObject) || !mPressed || UICamera.currentTouch == null) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (mButtonScales != null)
			{
				for (int i = 0; i < mButtonScales.Length; ++i)
				{
					if (mButtonScales[i] != null) mButtonScales[i].Stop();
				}
			}
		}
		Vector2 delta = UICamera.currentTouch.delta;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}
}
