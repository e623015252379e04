/*
 * Layer and index pair naming a cursor to look up; a negative LayerID means the entry is unset.
 */
using UnityEngine;

[System.Serializable]
public class PSP2DynamicLinkInfo
{
public int LayerID;
public int Index;

/// <summary>
/// New entries start unset, with LayerID -1 and Index 0.
/// </summary>
public PSP2DynamicLinkInfo()
{
	LayerID = -1;
}
}
