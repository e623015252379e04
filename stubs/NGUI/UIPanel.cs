// Stand-in for the NGUI UI plug-in: UIPanel (keeps alpha and the clip rectangle; renders nothing).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = Vector4.zero;
	[SerializeField] float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }

	/// <summary>
	/// x, y: centre of the visible area in the panel's space; z, w: its width and height.
	/// </summary>
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}
