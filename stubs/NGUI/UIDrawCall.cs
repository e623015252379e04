// Stand-in for the NGUI UI plug-in: UIDrawCall (only its clipping modes; nothing is drawn headless).
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
