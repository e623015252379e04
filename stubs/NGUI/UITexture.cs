// Stand-in for the NGUI UI plug-in: UITexture (a widget showing a whole texture; keeps the texture).
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

	/// <summary>
	/// Scales the widget to the texture's size in pixels.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		if (mTexture != null)
		{
			transform.localScale = new Vector3(mTexture.width, mTexture.height, 1f);
		}
		base.MakePixelPerfect();
	}
}
