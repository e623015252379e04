// Stand-in for the NGUI UI plug-in: UISprite (a widget showing one sprite of an atlas; keeps atlas, name and fill).
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	[SerializeField] float mFillAmount = 1f;

	/// <summary>
	/// 1: shown, 0: hidden (set together with enabled by the loading icon).
	/// </summary>
	public int visibleFlag = 1;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = (value != null) ? value : ""; }
	}

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }

	/// <summary>
	/// Scales the widget to the sprite's size in the atlas, when the atlas knows the sprite.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		UIAtlas.Sprite sp = (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null)
		{
			transform.localScale = new Vector3(Mathf.Abs(sp.outer.width), Mathf.Abs(sp.outer.height), 1f);
		}
		base.MakePixelPerfect();
	}
}
