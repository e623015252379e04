/*
 * Creates the tutorial return arrow from its prefab and attaches this component, but only while
 * the tutorial is unfinished; the component itself has no behaviour.
 */
using System;
using UnityEngine;

public class UITutorialReturnIcon : MonoBehaviour
{
	public static void Create()
	{
		if (GameMng.Inst.TutorialMng.IsEnd)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Tutorial/Icon_Triangle_Return")) as GameObject;
		gameObject.AddComponent<UITutorialReturnIcon>();
	}
}
