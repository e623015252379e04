// Stand-in for the NGUI UI plug-in: UILocalize (puts the text for its key from Localization on the label or sprite of its object).
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	string mLanguage;
	bool mStarted = false;

	void OnLocalize (Localization loc)
	{
		if (mLanguage != loc.currentLanguage) Localize();
	}

	void OnEnable ()
	{
		if (mStarted && Localization.instance != null) Localize();
	}

	void Start ()
	{
		mStarted = true;
		if (Localization.instance != null) Localize();
	}

	/// <summary>
	/// Sets the label's text (or the sprite's name) to the localized value of the key. A label
	/// with no key takes its current text as the key.
	/// </summary>
	public void Localize ()
	{
		Localization loc = Localization.instance;
		UIWidget w = NGUITools.Find<UIWidget>(gameObject);
		UILabel lbl = w as UILabel;
		UISprite sp = w as UISprite;

		if (string.IsNullOrEmpty(mLanguage) && string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;

		string val = string.IsNullOrEmpty(key) ? "" : Localization.Localize(key);

		if (lbl != null)
		{
			lbl.text = val;
		}
		else if (sp != null)
		{
			sp.spriteName = val;
			sp.MakePixelPerfect();
		}
		if (loc != null) mLanguage = loc.currentLanguage;
	}
}
