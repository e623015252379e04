using UnityEngine;

public class ButtonMessageReaction : MonoBehaviour
{
	public	System.Action	DidCall;
	
	// Use this for initialization
	void Awake () 
	{
		//同じGameObject上にあるUIButtonMsgをこっちに向ける
		UIButtonMessage msg = GetComponent<UIButtonMessage>();
		if( msg != null ){
			// Redirects the button message to this object so presses reach DidCall.
			msg.target = this.gameObject;
			msg.functionName = "onCallMine";
		}
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	
	void OnDestroy()
	{
		// Drops the callback so a destroyed view's handler is not kept alive.
		DidCall = null;
	}
	
	
	// UIButtonMsgからコールされる
	void		onCallMine()
	{
		if( DidCall != null ){
			DidCall();
		}
	}
}
