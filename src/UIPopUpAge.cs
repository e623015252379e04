using UnityEngine;
using System;

/// <summary>
/// Age check shown before the first purchase: the player answers "under 20" or "20 or over".
/// The pop-up closes itself after an answer.
/// </summary>
public class UIPopUpAge : MonoBehaviour
{
	public event Action Did16_19;
	public event Action Did20More;

	public static UIPopUpAge Open()
	{
		GameObject go = Instantiate( MCSceneAssets.Load( "Pay/UIPopUpAge" ) ) as GameObject;
		UIPopUpAge popup = go.GetComponent<UIPopUpAge>();
		popup.SetButton( "Button_16_19", "OnTap16_19" );
		popup.SetButton( "Button_20More", "OnTap20More" );
		return popup;
	}

	private void SetButton( string name, string func )
	{
		UIButtonMessage msg = transform.FindChild( name ).gameObject.GetComponent<UIButtonMessage>();
		msg.target = gameObject;
		msg.functionName = func;
	}

	void OnTap16_19()
	{
		Answer( Did16_19 );
	}

	void OnTap20More()
	{
		Answer( Did20More );
	}

	private void Answer( Action didAnswer )
	{
		Destroy( gameObject );
		if( didAnswer != null ) didAnswer();
	}
}
