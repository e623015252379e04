using UnityEngine;

/// <summary>
/// 入力管理. Reads the touch screen; the static flags are shared by the button scripts.
/// </summary>
public class InputMng
{
	private static InputMng ms_Inst = null;
	public static InputMng Inst
	{
		get
		{
			// ZALDENEXApp.Awake needs it before any manager exists, so it is made on first use.
			if( ms_Inst == null )
			{
				ms_Inst = new InputMng();
			}
			return ms_Inst;
		}
	}

	// falseの間はボタンを受け付けない
	public static bool IsButtonEnable = true;
	// ボタンが押された(受け取った側で落とす)
	public static bool IsButtonPressed = false;

	//---------------------------------------------
	/**
	 *  マルチタッチ設定
	 */
	public void SetMultiTouch( bool isEnable )
	{
		Input.multiTouchEnabled = isEnable;
	}

	//---------------------------------------------
	/**
	 *  このフレームでタッチされたか
	 */
	public bool IsDown()
	{
		return IsPhase( TouchPhase.Began );
	}

	//---------------------------------------------
	/**
	 *  このフレームで指が離れたか
	 */
	public bool IsUp()
	{
		return IsPhase( TouchPhase.Ended );
	}

	//---------------------------------------------
	/**
	 *  押していたボタンから指が離れたか
	 */
	public bool checkPressReleaced( GameObject button )
	{
		// Released once no finger is on the screen or the finger has left the button.
		return Input.touchCount == 0 || !UICamera.IsHighlighted( button );
	}

	private bool IsPhase( TouchPhase phase )
	{
		for( int i = 0; i < Input.touchCount; i++ )
		{
			if( Input.GetTouch( i ).phase == phase )
			{
				return true;
			}
		}
		return false;
	}
}
