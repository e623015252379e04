// Stand-in for the NGUI UI plug-in: UIAnchor (would stick the object to a screen side; no screen headless, it keeps its camera).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Camera uiCamera;
}
