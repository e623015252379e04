// Stand-in for the NGUI UI plug-in: UICenterOnChild (after a drag, scrolls the panel so the child nearest its centre is centred; the move is immediate, onFinished follows on the next frame).
using System;
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public Action onFinished;

	UIDraggablePanel mDrag;
	GameObject mCenteredObject;
	int mLastViewPage = -1;
	Action mPendingFinished;

	public GameObject centeredObject { get { return mCenteredObject; } }

	/// <summary>
	/// Index (among this object's children) of the child centred last, -1 after ClearLastPage.
	/// </summary>
	public int LastViewPage { get { return mLastViewPage; } }

	public void ClearLastPage ()
	{
		mLastViewPage = -1;
	}

	void OnEnable ()
	{
		Recenter();
	}

	void OnDragFinished ()
	{
		if (enabled) Recenter();
	}

	void Update ()
	{
		if (mPendingFinished == null) return;
		Action finished = mPendingFinished;
		mPendingFinished = null;
		finished();
	}

	/// <summary>
	/// Finds the child nearest the centre of the clip window and moves the panel to centre it.
	/// </summary>
	public void Recenter ()
	{
		if (mDrag == null)
		{
			mDrag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (mDrag == null)
			{
				enabled = false;
				return;
			}
			mDrag.onDragFinished = OnDragFinished;
		}
		UIPanel panel = mDrag.panel;
		if (panel == null) return;

		Transform dt = panel.transform;
		Vector4 clip = panel.clipRange;
		Vector3 center = new Vector3(clip.x, clip.y, 0f);
		Transform trans = transform;
		Transform closest = null;
		float min = float.MaxValue;
		for (int i = 0; i < trans.childCount; ++i)
		{
			Transform t = trans.GetChild(i);
			if (!NGUITools.GetActive(t.gameObject)) continue;
			Vector3 p = dt.InverseTransformPoint(t.position);
			p.z = 0f;
			float sqrDist = (p - center).sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
				mLastViewPage = i;
			}
		}
		if (closest == null)
		{
			mCenteredObject = null;
			return;
		}
		mCenteredObject = closest.gameObject;
		Vector3 offset = dt.InverseTransformPoint(closest.position) - center;
		if (mDrag.scale.x == 0f) offset.x = 0f;
		if (mDrag.scale.y == 0f) offset.y = 0f;
		offset.z = 0f;
		mDrag.MoveRelative(-offset);
		// The callback chosen now is the one called, as a spring keeps the callback it started with.
		mPendingFinished = onFinished;
	}
}
