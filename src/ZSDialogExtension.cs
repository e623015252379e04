/*
 * Yes/no dialog used for the card capacity purchase. Open instantiates it, and Init sets the text,
 * plays the open animation and enables the buttons only when that finishes. Dispose plays the
 * close animation, after which Destroy clears the handlers, removes the object and pops the cursor
 * pushed in Init. The tap handlers ignore taps after Dispose and leave closing to the subscriber.
 */
using UnityEngine;
using System;
using App;

public class ZSDialogExtension : MCView, IDisposable
{
	[SerializeField]
	private GameObject LabelObject;
	[SerializeField]
	private GameObject RootScale;

	public event Action DidYes;
	public event Action DidNo;
	
	private bool m_isClose = false;
	public bool isClose{
		get{return m_isClose;}
	}

	public static ZSDialogExtension Open(string message = "", bool isKey = true)
	{
		// Go" を表示させないため.
		View_NowLoading.SharedInstance.ForceVisibleOff();

		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("ZombieSelect/Dialog_Extension")) as GameObject;
		ZSDialogExtension win = obj.GetComponent<ZSDialogExtension>();
		win.Init(message, isKey);
		return win;
	}

	public void Init(string message, bool isKey)
	{
        // Turns literal backslash-n sequences in the message into real line breaks.
        message = message.Replace("\\n", "\n");

		InitInternalButton(false);

		// With isKey false the message is shown as given; otherwise it is used as a localization
		// key.
		if(!isKey)
			LabelObject.GetComponent<UILabel>().text = message;
		else
		{
			InitInternalLabel(true);

			UILocalize loc = LabelObject.GetComponent<UILocalize>();
			loc.key = message;
			loc.Localize();
		}

		// アニメーション開始.
		Dialog_DispAction action = gameObject.GetComponent<Dialog_DispAction>();
		action.Init(RootScale);
		action.DidOpen = () =>{
			UIButtonExtension.SetEnable(Buttons["Button_No"], true);
			UIButtonExtension.SetEnable(Buttons["Button_Yes"], true);
		};
		action.DidClose = () =>{
			Destroy();
		};
		action.Open();

		UIButtonExtension.SetEnable(Buttons["Button_No"], false);
		UIButtonExtension.SetEnable(Buttons["Button_Yes"], false);

		PSP2KeyInput.PushCursor();
	}


	public void Format(object arg1,object arg2 = null ,object arg3 = null)
	{
		UILabel label = LabelObject.GetComponent<UILabel>();
		UILocalize loc = label.GetComponent<UILocalize>();

		if(arg3 != null)
			loc.key = string.Format(label.text,arg1,arg2,arg3);
		else if(arg2 != null)
			loc.key = string.Format(label.text,arg1,arg2);
		else
			loc.key = string.Format(label.text,arg1);

		loc.Localize();
	}

	/// <summary>
	/// DataModelを破棄、viewも消去.
	/// </summary>
	virtual public void Dispose()
	{
		// Repeated calls do nothing, so the close animation and Destroy happen only once.
		if(isClose)
			return;

		// リソースの破棄をフラグを立てる.
		m_isClose = true;

		// 終了アニメーション開始.
		Dialog_DispAction action = gameObject.GetComponent<Dialog_DispAction>();
		action.Close();
	}
	
	void Destroy()
	{
		// イベントを解除
		DidYes = null;
		DidNo = null;

		GameObject.Destroy(gameObject);

		PSP2KeyInput.SetCurrentCursor(null);
		PSP2KeyInput.PopCursor();
	}
	
	void DidTapYes()
	{
		if(isClose)
			return;

		// Buttons are disabled before the handler runs, so a second tap cannot fire it again.
		IsEnableButton = false;
		
		if(DidYes != null)
			DidYes();
	}

	public void DidTapNo()
	{
		if(isClose)
			return;

		IsEnableButton = false;
		
		if(DidNo != null)
			DidNo();
	}

	public enum ButtonType{
		Yes = 0,
		No,
	}
}
