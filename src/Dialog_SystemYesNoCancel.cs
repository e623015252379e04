/*
 * A three-choice dialog with yes, no and cancel buttons, built from a scene asset, that shows a
 * message, plays an open animation through Dialog_DispAction and raises an event for the tapped
 * button. Open instantiates the prefab, attaches this component and calls Init, which finds child
 * objects by path and keeps the buttons disabled until the open animation's DidOpen callback
 * enables them. Dispose marks the dialog closed once and starts the close animation, whose
 * DidClose callback destroys the object; while closed, the tap handlers ignore input.
 */
using UnityEngine;
using System;

/// <summary>
/// Dialog_SystemYesNoCancel
/// </summary>
public class Dialog_SystemYesNoCancel : MCView, IDisposable
{
	public enum ButtonType {
		Yes = 0,
		No,
		Cancel,
		Kujibiki,
	}

	/// <summary>
	/// 「キャンセル」ボタン
	/// </summary>
	private GameObject			m_CancelButton;
	/// <summary>
	/// Hidden by Init and shown in place of the cancel button only by switchButton(Kujibiki).
	/// </summary>
	private GameObject			m_KujibikiButton;
	/// <summary>
	/// Set once by Dispose and read through isClose by every tap handler.
	/// </summary>
	private bool				m_isClose			= false;

	public event Action DidYes;
	public event Action DidNo;
	public event Action DidCancel;

	public bool isClose { get { return m_isClose; } }

	public static Dialog_SystemYesNoCancel Open(string message="", bool isBG = true)
	{
		// NowLoadingを見えなくする
		View_NowLoading.SharedInstance.ForceVisibleOff();

		var obj		= GameObject.Instantiate(MCSceneAssets.Load("Common/Dialog/Dialog_SystemYesNoCancel")) as GameObject;
		// The component is added at runtime rather than taken from the prefab, so Init must find
		// its children by path.
		var script	= obj.AddComponent<Dialog_SystemYesNoCancel>();

		script.Init( message, isBG );

		return script;
	}

	public virtual void Dispose()
	{
		// A repeated Dispose returns here, so the close animation is started only once.
		if( isClose == true )	return;
		m_isClose			= true;
		Dialog_DispAction obj		= transform.GetComponent<Dialog_DispAction>();
		obj.Close();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="message">メッセージ</param>
	public void Init(string message, bool isBG)
	{
		// The paths are relative to this object; if a child is missing, FindChild returns null and
		// reading gameObject throws.
		m_CancelButton		= transform.FindChild("Root/scale/Button_Cancel").gameObject;
		m_KujibikiButton	= transform.FindChild("Root/scale/Button_Kujibiki").gameObject;

		// 背景あるなし
		transform.FindChild("Root/BackGround").gameObject.SetActive( isBG );

		m_KujibikiButton.SetActive(false);

		// エスケープ
		message = message.Replace( "\\n", "\n" );

		// 内部ボタンを初期化
		InitInternalButton( false );
		

		// ラベルを設定する
		transform.Find("Root/scale/Label").GetComponent<UILabel>().text = message;

		// Taps during the open animation do nothing until DidOpen re-enables these three buttons.
		Buttons[ "Button_Cancel" ].SetEnable( false );
		Buttons[ "Button_No" ].SetEnable( false );
		Buttons[ "Button_Yes" ].SetEnable( false );

		// 開く演出を生成
		var act					= gameObject.AddComponent<Dialog_DispAction>();
		act.Init( transform.FindChild("Root/scale").gameObject );
		act.DidOpen				= () => { 
			Buttons[ "Button_Cancel" ].SetEnable( true );
			Buttons[ "Button_No" ].SetEnable( true );
			Buttons[ "Button_Yes" ].SetEnable( true );
		};
		// Runs after the close animation that Dispose starts, and removes the dialog.
		act.DidClose			= () => { Destroy(); };
		act.Open();
	}
	/// ボタンの切り替え
	public void switchButton(ButtonType type) {
		// Only Kujibiki is handled; any other ButtonType leaves the buttons as they are.
		switch(type) {
		case ButtonType.Kujibiki:
			m_CancelButton.SetActive(false);
			m_KujibikiButton.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// 生成したダイアログを破棄する
	/// </summary>
	private void Destroy()
	{
		// The handlers are cleared before the object is destroyed.
		DidYes = null;
		DidNo = null;
		DidCancel = null;
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 「はい」ボタンを押した時
	/// </summary>
	private void DidTapYes()
	{
		// クローズされていたら反応しない
		if(isClose)
			return;

		//押したら効かなくする
		IsEnableButton = false;

		if (DidYes != null) DidYes();
	}

	/// <summary>
	/// 「いいえ」ボタンを押した時
	/// </summary>
	private void DidTapNo()
	{
		// クローズされていたら反応しない
		if(isClose)
			return;

		//押したら効かなくする
		IsEnableButton = false;

		if (DidNo != null) DidNo();
	}

	/// <summary>
	/// 「キャンセル」ボタンを押した時
	/// </summary>
	public void DidTapCancel()
	{
		// クローズされていたら反応しない
		if(isClose)
			return;

		//押したら効かなくする
		IsEnableButton = false;

		if (DidCancel != null) DidCancel();
	}
}
