/*
 * Runs the bottom-right shortcut bar with exit, mail and present buttons. Open instantiates the
 * prefab, and Init binds the anchor camera, records the slide tween's endpoints and shows the
 * counts. Disp and Hide slide the bar in or out by swapping those endpoints; m_isAnim stays true
 * until onAnimEnd. The button handlers ignore taps while the bar is invalid or sliding. The static
 * Try methods act on whichever instance FindObjectOfType returns, and do nothing when there is
 * none.
 */
using UnityEngine;
using System;

/// <summary>
/// ショートカット右下の仕様を記述するのは面倒なので、新規で作ってコピー.
/// </summary>
public class UIShortCutR : MCView, System.IDisposable
{
	public bool isValid { get; set; }

	public Action DidExit;
	public Action DidMail;
	public Action DidPresent;

	private EState m_State;
	private bool m_isAnim = false;
	private Vector3 m_TpFrom = Vector3.zero;
	private Vector3 m_TpTo = Vector3.zero;

	public static UIShortCutR Open(Camera cam, bool isMission)
	{
		GameObject original = MCSceneAssets.Load("Common/UI_ShortCutR");

		GameObject wnd = original as GameObject;
		wnd = MonoBehaviour.Instantiate(wnd) as GameObject;

		UIShortCutR content = wnd.AddComponent<UIShortCutR>();
		content.Init(cam, isMission);
		return content;
	}


	public static void TryDisp()
	{
		UIShortCutR wnd = FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
		if (wnd == null) 
		{
			return;
		}
		wnd.Disp ();
	}

	public static void TryHide()
	{
		UIShortCutR wnd = FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
		if (wnd == null) 
		{
			return;
		}
		wnd.Hide ();
	}

	public static bool TryMoveCheck()
	{
		UIShortCutR wnd = FindObjectOfType(typeof(UIShortCutR)) as UIShortCutR;
		if (wnd == null) 
		{
			return false;
		}
		return wnd.m_isAnim;
	}

	public void Dispose()
	{
		this.DidExit = null;
		this.DidMail = null;
		this.DidPresent = null;
		MonoBehaviour.Destroy (this.gameObject);
	}


	private void Init(Camera cam, bool isMission)
	{
		this.InitInternalButton (false);

		UIAnchor anchor = transform.GetComponentInChildren<UIAnchor> ();
		anchor.uiCamera = cam;

		TweenPosition tp = transform.GetComponentInChildren<TweenPosition> ();
		tp.eventReceiver = this.gameObject;
		tp.callWhenFinished = "onAnimEnd";
		// The prefab's original endpoints are kept so that Disp and Hide can swap them without
		// drifting.
		m_TpFrom = tp.from;
		m_TpTo = tp.to;

		// The exit button appears only during a mission.
		Buttons ["Button_Exit"].gameObject.SetActive (isMission);

		// 数字の初期化.
		this.SetCount(Buttons ["Button_Present"].transform, GameMng.Inst.PlayerInfo.PresentCount);
		this.SetCount(Buttons ["Button_Mail"].transform, GameMng.Inst.PlayerInfo.MessageCount);
		isValid = true;

		// ゲーム起動時のフラグによるチュートリアル実行の場合はタップは出来ない.
		if( TutorialMng.Inst.IsExec() )
		{
			this.SetButtonEnable( false );
			isValid = false;
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	void Update()
	{
		// ゲーム起動時のフラグによるチュートリアル実行の場合はタップは出来ない
		if( TutorialMng.Inst.IsExec() )
		{
			this.SetButtonEnable( false );
			isValid = false;
		}
	}

	public void Disp()
	{
		this.StartTween (true);
	}

	public void Hide()
	{
		this.StartTween (false);
	}

	public void SetButtonEnable( bool isEnable )
	{
		InitInternalButton (false);

		// ボタン全部.
		foreach (UIButtonMessage message in Buttons.Values) 
		{
			message.SetEnable( isEnable );
		}

	}

	// 数字の表示.
	private void SetCount(Transform trans, int num)
	{
		UILabel label = trans.GetComponentInChildren<UILabel> ();
		// Counts are capped at 99, so 150 shows "99"; zero or less hides both the number and the
		// badge.
		label.text = Mathf.Min (num, 99).ToString ();
		label.gameObject.SetActive (num > 0);
		trans.FindChild ("Batch").gameObject.SetActive (num > 0);
	}

	// 位置Tween再生.
	private void StartTween(bool isDisp)
	{
		EState state = (isDisp) ? EState.eAppear : EState.eHide;

		// Repeated Disp or Hide calls do nothing. m_State starts at eNone, so the first call of
		// either always plays.
		if (m_State == state) 
		{
			return;
		}
		m_State = state;

		TweenPosition tp = transform.GetComponentInChildren<TweenPosition> ();  
		tp.enabled = true;

		if (isDisp) 
		{
			tp.from = m_TpFrom;
			tp.to = m_TpTo;
		}
		else 
		{
			tp.from = m_TpTo;
			tp.to = m_TpFrom;
		}
		tp.Reset ();
		tp.Play(true);

		// Taps stay blocked until the tween's finish callback calls onAnimEnd.
		m_isAnim = true;
	}

	private void onAnimEnd()
	{
		m_isAnim = false;
	}

	// 任務中断ボタン.

	private void onExit()
	{
		if (this.isValid == false || m_isAnim == true) 
		{
			return;
		}

		// -- 通信関わる部分は GC を呼んでメモリを解放しておく.
		GC.Collect(1);

		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open ("MISSION_WND", true, true, false);
		// Yes raises DidExit before closing the confirmation; No only closes it.
		wnd.DidYes += () => 
		{
			if(this.DidExit != null)
				DidExit();

			wnd.Dispose();
		};
		wnd.DidNo += () => 
		{
			wnd.Dispose();
		};
	}
	private void onMail()
	{
		if (this.isValid == false || m_isAnim == true) 
		{
			return;
		}

		// -- 通信関わる部分は GC を呼んでメモリを解放しておく.
		GC.Collect(1);
		if(DidMail != null)
			DidMail();
	}

	private void onPresent()
	{
		if (this.isValid == false || m_isAnim == true) 
		{
			return;
		}

		// -- 通信関わる部分は GC を呼んでメモリを解放しておく.
		GC.Collect(1);
		GC.Collect(1);

		if(DidPresent != null)
			DidPresent();
	}

	private enum EState
	{     // 状態.
		eNone,
		eHide,
		eAppear,
	}
}
