/*
 * Open creates nothing: it invokes didEnd at once and returns null.
 */
using System;

public class UITRCFixedMessageWnd : IUIAcDeviceContents
{
	[UnityEngine.SerializeField]
	FixedMessageApply FixedMessage;

	public static UITRCFixedMessageWnd Open( Action<string> didEnd )
	{
		didEnd( string.Empty );
		return null;
	}
}
