/*
 * Abstract recovery-shop entry that paints its icon sprite from an item icon atlas, skipping the
 * call until the atlas reports it is initialized; subclasses refresh their labels in DispUpdate.
 */
using ZALDENEX.Net;
using UnityEngine;

public abstract class IRecoverShopItem : MCView
{
	protected IRecoverShopItem()
	{
	}

	public virtual void TextureChange(ItemIconAtlas atlas)
	{
		if (!atlas.isInit)
		{
			return;
		}
		atlas.SetSprite(_IconSprite, _SpriteName);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public abstract void DispUpdate();

	[SerializeField]
	protected UISprite _IconSprite;

	public string _SpriteName = string.Empty;
}
