/*
 * Resolves a cursor's four directional links at run time from layer and index pairs, writing the
 * found cursors into the PSP2CursorBase on the same object, which RequireComponent guarantees.
 */
using UnityEngine;

[RequireComponent(typeof(PSP2CursorBase))]
public class PSP2CursorDynamicLinker : MonoBehaviour
{
public PSP2DynamicLinkInfo LinkObjectLeft = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo LinkObjectRight = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo LinkObjectUp = new PSP2DynamicLinkInfo();
public PSP2DynamicLinkInfo LinkObjectDown = new PSP2DynamicLinkInfo();

public bool IsInitialized { get; private set; }

/// <summary>
/// Entries with a negative LayerID are skipped, and each resolved entry is marked -999 so a repeat
/// call skips it. The first lookup that returns null ends with false and leaves IsInitialized
/// unset. Links already resolved stay in place, so a later call retries only the rest.
/// </summary>
public bool Init()
{
	PSP2CursorBase component = gameObject.GetComponent<PSP2CursorBase>();
	if (LinkObjectLeft.LayerID >= 0)
	{
		PSP2CursorBase cursor = PSP2KeyInput.SharedInstance.GetCursor(LinkObjectLeft.LayerID, LinkObjectLeft.Index);
		if (cursor == null)
		{
			return false;
		}
		component.LinkObjectLeft = cursor;
		LinkObjectLeft.LayerID = -999;
	}
	if (LinkObjectRight.LayerID >= 0)
	{
		PSP2CursorBase cursor2 = PSP2KeyInput.SharedInstance.GetCursor(LinkObjectRight.LayerID, LinkObjectRight.Index);
		if (cursor2 == null)
		{
			return false;
		}
		component.LinkObjectRight = cursor2;
		LinkObjectRight.LayerID = -999;
	}
	if (LinkObjectUp.LayerID >= 0)
	{
		PSP2CursorBase cursor3 = PSP2KeyInput.SharedInstance.GetCursor(LinkObjectUp.LayerID, LinkObjectUp.Index);
		if (cursor3 == null)
		{
			return false;
		}
		component.LinkObjectUp = cursor3;
		LinkObjectUp.LayerID = -999;
	}
	if (LinkObjectDown.LayerID >= 0)
	{
		PSP2CursorBase cursor4 = PSP2KeyInput.SharedInstance.GetCursor(LinkObjectDown.LayerID, LinkObjectDown.Index);
		if (cursor4 == null)
		{
			return false;
		}
		component.LinkObjectDown = cursor4;
		LinkObjectDown.LayerID = -999;
	}
	IsInitialized = true;
	return true;
}
}
