// Stand-in for the NGUI UI plug-in: UIScrollBar (keeps the scroll position and bar size a draggable panel gives it).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll = 0f;
	[SerializeField] float mSize = 1f;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }

	public float barSize { get { return mSize; } set { mSize = Mathf.Clamp01(value); } }
}
