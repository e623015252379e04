// Stand-in for the NGUI UI plug-in: UIRoot (the top of a UI hierarchy; broadcasts messages to every UI).
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> mRoots = new List<UIRoot>();

	void Awake ()
	{
		mRoots.Add(this);
	}

	void OnDestroy ()
	{
		mRoots.Remove(this);
	}

	/// <summary>
	/// Sends the message with its parameter to every object under every UI root.
	/// </summary>
	public static void Broadcast (string funcName, object param)
	{
		if (param == null)
		{
			Debug.LogError("SendMessage is bugged when you try to pass 'null' in the parameter field. It behaves as if no parameter was specified.");
			return;
		}
		UIRoot[] roots = mRoots.ToArray();
		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] != null) roots[i].BroadcastMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}
