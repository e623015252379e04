/*
 * Supplies a replacement cursor when focus moves onto an invalid cursor, chosen by the side the
 * move enters from.
 */
using UnityEngine;

public class PSP2CursorLinkFallback : MonoBehaviour
{
public PSP2DynamicLinkInfo FromLeftSideFallback = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo FromRightSideFallback = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo FromLowerSideFallback = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo FromUpperSideFallback = new PSP2DynamicLinkInfo();

/// <summary>
/// Reads the entry for the side opposite the direction: moving Left enters from the right side, so
/// Left reads FromRightSideFallback, and so on. A negative LayerID, or any other direction, yields
/// null, which ends the focus walk in PSP2CursorBase.
/// </summary>
public PSP2CursorBase GetFallbackCursor(PSP2KeyInput.ButtonName direction)
{
	if (direction == PSP2KeyInput.ButtonName.Left)
	{
		if (FromRightSideFallback.LayerID >= 0)
		{
			return PSP2KeyInput.SharedInstance.GetCursor(FromRightSideFallback.LayerID, FromRightSideFallback.Index);
		}
	}
	else if (direction == PSP2KeyInput.ButtonName.Right)
	{
		if (FromLeftSideFallback.LayerID >= 0)
		{
			return PSP2KeyInput.SharedInstance.GetCursor(FromLeftSideFallback.LayerID, FromLeftSideFallback.Index);
		}
	}
	else if (direction == PSP2KeyInput.ButtonName.Up)
	{
		if (FromLowerSideFallback.LayerID >= 0)
		{
			return PSP2KeyInput.SharedInstance.GetCursor(FromLowerSideFallback.LayerID, FromLowerSideFallback.Index);
		}
	}
	else if (direction == PSP2KeyInput.ButtonName.Down && FromUpperSideFallback.LayerID >= 0)
	{
		return PSP2KeyInput.SharedInstance.GetCursor(FromUpperSideFallback.LayerID, FromUpperSideFallback.Index);
	}
	return null;
}
}
