// Stand-in for the NGUI UI plug-in: UICamera (the UI event system; headless it delivers taps that the host or a test names).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// State of the touch being processed.
	/// </summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public GameObject current;
		public GameObject pressed;
		public bool dragStarted = false;
	}

	public bool useMouse = true;
	public bool useTouch = true;

	static List<UICamera> mList = new List<UICamera>();
	static ReadOnlyCollection<UICamera> mReadOnlyList = new ReadOnlyCollection<UICamera>(mList);
	static GameObject mHighlighted;

	/// <summary>
	/// Raised from Awake for every new UI camera.
	/// </summary>
	public static event Action<UICamera> DidCreateInstanceEvent;

	public static ReadOnlyCollection<UICamera> InstanceList { get { return mReadOnlyList; } }

	/// <summary>
	/// The camera that saw the last event.
	/// </summary>
	public static Camera currentCamera;

	/// <summary>
	/// The touch being processed (null outside of event delivery).
	/// </summary>
	public static MouseOrTouch currentTouch;

	public static int currentTouchID = -1;

	public static bool IsHighlighted (GameObject go)
	{
		return go != null && mHighlighted == go;
	}

	void Awake ()
	{
		mList.Add(this);
		if (currentCamera == null) currentCamera = GetComponent<Camera>();
		if (DidCreateInstanceEvent != null) DidCreateInstanceEvent(this);
	}

	void OnDestroy ()
	{
		mList.Remove(this);
	}

	/// <summary>
	/// Delivers a tap to the object as a touch would: OnPress(true), OnPress(false), then OnClick.
	/// Nothing is delivered (false) when the object is inactive, its collider or button is disabled,
	/// or every UI camera has touch input turned off.
	/// </summary>
	public static bool Tap (GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		if (mList.Count > 0)
		{
			bool anyTouch = false;
			for (int i = 0; i < mList.Count; ++i)
			{
				if (mList[i] != null && mList[i].useTouch) anyTouch = true;
			}
			if (!anyTouch) return false;
			currentCamera = mList[0].GetComponent<Camera>();
		}
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled) return false;
		UIButton button = NGUITools.Find<UIButton>(go);
		if (button != null && !button.isEnabled) return false;

		currentTouchID = 0;
		currentTouch = new MouseOrTouch();
		currentTouch.current = go;
		currentTouch.pressed = go;
		mHighlighted = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		mHighlighted = null;
		currentTouch = null;
		currentTouchID = -1;
		return true;
	}
}
