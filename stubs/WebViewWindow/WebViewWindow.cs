// Stand-in for the native web view plug-in (WebViewWindow): no browser; it keeps the URL and whether the window is shown.
using System;
using UnityEngine;

public class WebViewWindow : MonoBehaviour
{
	/// <summary>The page the window shows.</summary>
	public string URL { get; private set; }

	public bool IsOpen { get; private set; }

	/// <summary>
	/// The camera and the corner transforms place the native view and its close button; with no
	/// native view there is nothing to place, and no page sends messages to onMessage.
	/// </summary>
	public void Init( Camera cam, Transform viewRightTop, Transform viewLeftBottom, Transform closeRightTop, Transform closeLeftBottom, Action<string> onMessage )
	{
		URL = string.Empty;
		IsOpen = false;
	}

	public void SetURL( string url )
	{
		URL = url;
	}

	public void Show()
	{
		IsOpen = true;
	}

	public void Close( bool animate )
	{
		IsOpen = false;
	}

	/// <summary>
	/// Whether the window closed by itself (its own close button). There is no native window to
	/// press here, so this never happens.
	/// </summary>
	public bool IsClose()
	{
		return false;
	}
}
