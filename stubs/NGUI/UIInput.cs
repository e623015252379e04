// Stand-in for the NGUI UI plug-in: UIInput (a text field; no keyboard headless, the text is set by code).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mText = "";
	string mDefaultText = "";
	bool mDoInit = true;

	void Init ()
	{
		mDoInit = false;
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label != null) mDefaultText = label.text;
	}

	/// <summary>
	/// The typed text; the label shows it, or its starting text while the input is empty.
	/// </summary>
	public string text
	{
		get
		{
			if (mDoInit) Init();
			return mText;
		}
		set
		{
			if (mDoInit) Init();
			mText = (value != null) ? value : "";
			if (label != null)
			{
				label.supportEncoding = false;
				label.text = string.IsNullOrEmpty(mText) ? mDefaultText : mText;
			}
		}
	}
}
