/*
 * Adds cloning helpers that copy a GameObject under the same parent with the same local position,
 * rotation and scale, with an optional overload that returns a component of the copy.
 */
using UnityEngine;

public static class MonoBehaviourExt {
	public static GameObject Clone(this GameObject src) {
		GameObject go = (GameObject)Object.Instantiate( src.gameObject );
		go.transform.parent        = src.transform.parent;
		go.transform.localPosition = src.transform.localPosition;
		go.transform.localRotation = src.transform.localRotation;
		go.transform.localScale    = src.transform.localScale;
		return go;
	}
	public static Type Clone<Type>(this GameObject src) where Type : MonoBehaviour {
		GameObject clone = src.Clone();
		// Returns null when the clone has no component of the requested type.
		return clone.GetComponent<Type>();
	}
}
