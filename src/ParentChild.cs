using UnityEngine;

/// <summary>
/// Hangs an object under a parent. The child keeps its own local position, rotation and scale (as
/// authored in its prefab) and takes the parent's layer, so the parent's camera draws it.
/// </summary>
public static class ParentChild
{
	public static void MakeParentChild( GameObject parent, GameObject child )
	{
		Transform t = child.transform;
		Vector3 pos = t.localPosition;
		Quaternion rot = t.localRotation;
		Vector3 scl = t.localScale;
		t.parent = parent.transform;
		t.localPosition = pos;
		t.localRotation = rot;
		t.localScale = scl;
		child.layer = parent.layer;
	}
}
