/*
 * A dialog that compares two deck parameter totals after an automatic edit and reports the answer
 * through DidOk or DidNo. Open loads the prefab and calls Init, which fills the popup and keeps
 * the buttons disabled until the open animation ends. While the tutorial is not finished, it also
 * adds a hint icon and disables Cancel. OK raises DidOk only when the new deck has at least one
 * card; otherwise a system dialog appears and its OK leads to OnNo. Closing destroys the object
 * and drops both event handlers.
 */
using System;
using UnityEngine;

public class UIAutoEdit : MCView, IDisposable
{
	bool m_isClose = false;
	bool m_isValid = true;
	
	/// <summary>
	/// OKを押した時のイベント
	/// </summary>
	public event Action DidOk;

	/// <summary>
	/// Noを押した時のイベント
	/// </summary>
	public event Action DidNo;

	public static UIAutoEdit Open(ParamSub prevData, ParamSub newData){
		GameObject go = UnityEngine.Object.Instantiate(MCSceneAssets.Load("DeckEdit/AutoEdit/UIAutoEdit")) as GameObject;
		UIAutoEdit cs = go.GetComponent<UIAutoEdit>();
		cs.Init(prevData, newData);
		return cs;
	}
	
	public virtual void Dispose()
	{
		// m_isClose makes sure repeated calls start the close animation only once.
		if (m_isClose)
		{
			return;
		}
		
		m_isClose = true;
		
		Dialog_DispAction da = this.gameObject.GetComponent<Dialog_DispAction>();
		da.Close();
	}

	public void Init(ParamSub prevData, ParamSub newData){
		
		// With a null argument nothing is set up: no popup data, no buttons and no open animation.
		if (prevData == null || newData == null) {
			return;
		}
		
		// 今使っていないメモリの解放
		System.GC.Collect(2);
		
		InitInternalButton();
		InitInternalPSP2Cursor();
		
		// An empty new deck marks the dialog invalid, and OnOk checks this.
		m_isValid = newData.Num > 0;

		AutoEditPopup p = this.transform.GetComponentInChildren<AutoEditPopup>();
		p.Init();
		p.Open(prevData, newData);
		
		// 開く前はボタンを無効化
		foreach (UIButtonMessage btn in this.Buttons.Values)
		{
			btn.SetEnable(false);
		}
		
		Dialog_DispAction da = this.gameObject.AddComponent<Dialog_DispAction>();
		
		da.Init(this.transform.FindChild("Anchor/Panel/AutoEditPopup").gameObject);
		
		da.DidOpen = delegate() {
			// opendの前に無効化するとボタンの絵が反映されなかったためここに
			foreach( UIButtonMessage btn in this.Buttons.Values)
			{
				btn.SetEnable(true);
			}
			if(TutorialMng.Inst.IsEnd == false)
			{
				GameObject o = UnityEngine.Object.Instantiate(MCSceneAssets.Load("DeckEdit/AutoEdit/Icon_Triangle_AutoEdit")) as GameObject;

				ParentChild.MakeParentChild(this.transform.FindChild("Anchor/Panel").gameObject, o);
		
				this.Buttons["Cancel"].gameObject.GetComponent<UIButton>().isEnabled = false;
			}
		};
		// The object is destroyed only after the close animation ends.
		da.DidClose = delegate() {
			Destroy();
		};
		
		da.Open();
	}
	
	private void Destroy()
	{
		this.DidOk = null;
		this.DidNo = null;
		UnityEngine.Object.Destroy(this.gameObject);
	}
	
	private void OnOk()
	{
		if (m_isValid)
		{
			if( this.DidOk != null ){
				this.DidOk();
			}
		}
		// コロシアムデッキにカードが１枚も入っていないので警告ダイアログ
		else
		{
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_DEDMAN_PARTY_03",/*del=*/true);
			wnd.DidOk += delegate() {
				wnd.Dispose();
				this.OnNo();
			};
		}
	}
	public void OnNo()
	{
		if( this.DidNo != null ){
			this.DidNo();
		}
	}

	private void OnClosed()
	{
		Dispose();
	}
}
