/*
 * A component that deletes itself on Start; its static cursor-setup methods accept scroll and list
 * UI objects but do nothing when called.
 */
using UnityEngine;

public class SceneZombieMergePSP2 : MonoBehaviour {

	public UIPanel MergeButton;
	public UIPanel EmpowerButton;

	void Start () {

		// Destroy(this) removes only this component, and its GameObject stays.
		Destroy (this);
	}

	public static void InitCursorForTop( AJUICardScroll uiScroll, ZMEUISacrificeList ui)
	{
	}

	public static void InitCursorForSelectMode( ZMEUISacrificeList ui, bool bReDeath=false)
	{
	}

		public static void InitCursorForCardSelect( AJUICardScroll uiScroll, ZMEUISacrificeList ui ,bool bMulti)
	{
	}

	public static void InitCursorForMargeConfirm(ZMEUISacrificeList ui)
	{
	}

		public static void InitCursorForSell( AJUICardScroll uiScroll, ZMEUISacrificeList ui )
	{
	}
}
