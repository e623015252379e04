// Stand-in for the NGUI UI plug-in: NGUITools (helper functions over the scene hierarchy).
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// The component of that type on the object itself or the nearest of its parents.
	/// </summary>
	public static T FindInParents<T> (GameObject go) where T : Component
	{
		if (go == null) return null;
		T comp = Find<T>(go);
		Transform t = go.transform.parent;
		while (t != null && comp == null)
		{
			comp = Find<T>(t.gameObject);
			t = t.parent;
		}
		return comp;
	}

	/// <summary>
	/// The component of that type on the object, or null. Unlike GetComponent, it never makes
	/// the engine add one to a placeholder object, so absence stays visible.
	/// </summary>
	internal static T Find<T> (GameObject go) where T : Component
	{
		T[] all = go.GetComponents<T>();
		return (all.Length > 0) ? all[0] : null;
	}

	public static bool GetActive (GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}
