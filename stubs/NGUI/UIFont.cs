// Stand-in for the NGUI UI plug-in: UIFont (a bitmap font or a wrapper round a dynamic Unity font).
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	[SerializeField] Font mDynamicFont;
	[SerializeField] int mDynamicFontSize = 16;
	[SerializeField] FontStyle mDynamicFontStyle = FontStyle.Normal;

	public bool isDynamic { get { return mDynamicFont != null; } }

	public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }

	public int dynamicFontSize { get { return mDynamicFontSize; } set { mDynamicFontSize = value; } }

	public FontStyle dynamicFontStyle { get { return mDynamicFontStyle; } set { mDynamicFontStyle = value; } }
}
