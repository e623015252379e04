/*
 * Full-screen web page popup. The Open overloads turn a URL kind and its optional values into an
 * address, instantiate the web view prefab and attach this component. The web window is created
 * only after the open animation finishes, and then the close button is enabled. Closing can come
 * from the button, from a WebViewClose message sent by the page or from Update noticing the window
 * closed itself; all of these close the window and play the close animation, whose end calls
 * didEnd and destroys the object.
 */
using System;
using UnityEngine;

public class UIWebView : MonoBehaviour
{
	public bool IsOpen
	{
		get
		{
			return this.m_WVWindow.IsOpen;
		}
		private set
		{
		}
	}

	public static UIWebView Open(WebViewDefine.URL url, Action didEnd = null)
	{
		// Uses zero for both values, enough for kinds that need none.
		return UIWebView.Open(url, new UIWebView.UrlValue(0, 0), didEnd);
	}

	public static UIWebView Open(WebViewDefine.URL url, UIWebView.UrlValue val, Action didEnd = null)
	{
		string url2 = string.Empty;
		switch (url)
		{
		// Any unlisted kind, like Ajito_Info, opens the index page.
		default:
			url2 = ZALDENEXWebAPI.urlIndex();
			break;
		case WebViewDefine.URL.Title_Bonus:
			url2 = ZALDENEXWebAPI.urlLoginBonus();
			break;
		case WebViewDefine.URL.Colosseum_Rule:
			url2 = ZALDENEXWebAPI.urlColosseumTop();
			break;
		case WebViewDefine.URL.Colosseum_Reward:
			// value0 and value1 are passed to the reward URL; the campaign and invite URLs read
			// only value0.
			url2 = ZALDENEXWebAPI.urlColosseumReward(val.value0, val.value1);
			break;
		case WebViewDefine.URL.Ajito_Info:
			url2 = ZALDENEXWebAPI.urlIndex();
			break;
		case WebViewDefine.URL.Campaign_Info:
			url2 = ZALDENEXWebAPI.urlCampaign(val.value0);
			break;
		case WebViewDefine.URL.ZOMB_Invite:
			url2 = ZALDENEXWebAPI.urlInvite(val.value0);
			break;
		}
		return UIWebView.Open(url2, didEnd);
	}

	public static UIWebView Open(string url, Action didEnd = null)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Common/WebView/UIWebView")) as GameObject;
		UIWebView uiwebView = gameObject.AddComponent<UIWebView>();
		uiwebView.Init(url, didEnd);
		return uiwebView;
	}

	private void Start()
	{
	}

	private void Update()
	{
		// m_IsClose makes sure a window that closed on its own triggers BtnClose only once.
		if (this.m_WVWindow != null && !this.m_IsClose && this.m_WVWindow.IsClose())
		{
			this.m_IsClose = true;
			this.BtnClose();
		}
	}

	private void Init(string url, Action didEnd)
	{
		// A second call does nothing, so callbacks and components are set up once.
		if (this.m_Init)
		{
			return;
		}
		this.m_DidEnd = didEnd;
		this.m_UIButtonClose = base.transform.FindChild("Anchor/Panel/webview/CloseButton").GetComponent<UIButton>();
		this.m_UIButtonClose.isEnabled = false;
		GameObject gameObject = base.transform.FindChild("Anchor/Panel/webview").gameObject;
		NGUIUtilAspectScale ngguiutilAspectScale = gameObject.AddComponent<NGUIUtilAspectScale>();
		ngguiutilAspectScale.Init();
		Dialog_DispAction dialog_DispAction = base.gameObject.AddComponent<Dialog_DispAction>();
		dialog_DispAction.Init(base.transform.FindChild("Anchor/Panel").gameObject);
		dialog_DispAction.DidOpen = delegate()
		{
			this.CreateWindow(url);
			// The button is enabled only after CreateWindow, so a press finds the window already
			// made.
			this.m_UIButtonClose.isEnabled = true;
		};
		dialog_DispAction.DidClose = delegate()
		{
			// Runs when the close animation ends, so didEnd fires after the popup is fully hidden.
			this.RunDestroy();
		};
		dialog_DispAction.Open();
		this.m_Init = true;
		this.m_openTime = Time.time;
	}

	private void CreateWindow(string url)
	{
		this.m_WVWindow = base.gameObject.AddComponent<WebViewWindow>();
		this.m_WVWindow.Init(GameMng.Inst.Scene.UICam, base.transform.FindChild("Anchor/Panel/webview/ViewRightTop"), base.transform.FindChild("Anchor/Panel/webview/ViewLeftBottom"), base.transform.FindChild("Anchor/Panel/webview/CloseButton/CloseButtonRT"), base.transform.FindChild("Anchor/Panel/webview/CloseButton/CloseButtonLB"), delegate(string message)
		{
			// Any message other than WebViewClose is ignored.
			if (message.Equals("WebViewClose"))
			{
				this.BtnClose();
			}
		});
		this.m_WVWindow.SetURL(url);
		this.m_WVWindow.Show();
	}

	private void BtnClose()
	{
		if (this.m_UIButtonClose != null)
		{
			this.m_UIButtonClose.isEnabled = false;
		}
		this.m_WVWindow.Close(true);
		Dialog_DispAction component = base.transform.GetComponent<Dialog_DispAction>();
		component.Close();
	}

	private void RunDestroy()
	{
		if (this.m_DidEnd != null)
		{
			this.m_DidEnd();
		}
		// didEnd runs before the object is destroyed.
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public bool isSafeTimePassed()
	{
		// True once more than one second has passed since Init, e.g. opened at 4.0 s and asked at
		// 5.2 s.
		return Time.time - this.m_openTime > 1f;
	}

	private bool m_Init;

	private WebViewWindow m_WVWindow;

	private Action m_DidEnd;

	private UIButton m_UIButtonClose;

	private Texture m_Texture;

	private Transform m_BtnRT;

	private Transform m_BtnLB;

	private Camera m_Cam;

	private bool m_IsClose;

	private Rect m_Rect = default(Rect);

	private float m_openTime = -1f;

	/// <summary>
	/// Carries up to two integers for URL kinds that need them, both zero by default.
	/// </summary>
	public class UrlValue
	{
		public UrlValue(int val0 = 0, int val1 = 0)
		{
			this.value0 = val0;
			this.value1 = val1;
		}

		public int value0 { get; private set; }

		public int value1 { get; private set; }
	}
}
