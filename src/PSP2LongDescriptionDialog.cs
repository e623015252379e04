/*
 * Holds inspector-assigned references to a button and a scroll bar only.
 */
using UnityEngine;

public class PSP2LongDescriptionDialog : MonoBehaviour {
	
	[SerializeField]
	private UIButtonMessage button;

	[SerializeField]
	private UIScrollBar scrollBar;
}
