using UnityEngine;

/// <summary>
/// ボタン関連の便利関数
/// </summary>
public static class UtilBtn
{
	/// <summary>
	/// obj のタップで target の functionName を呼ぶ。obj に UIButtonMessage が無ければ付ける。
	/// </summary>
	public static UIButtonMessage AttachBtnMes( GameObject obj, GameObject target, string functionName )
	{
		UIButtonMessage msg = obj.GetComponent<UIButtonMessage>();
		if( msg == null )
		{
			msg = obj.AddComponent<UIButtonMessage>();
		}
		msg.target = target;
		msg.functionName = functionName;
		msg.trigger = UIButtonMessage.Trigger.OnClick;
		return msg;
	}
}
