/*
 * Buy entry in the recovery shop: Init binds it to one ShopItemInfo, names the object after its
 * view priority and sets the icon and info sprites from localized keys built from the shop item
 * id. DispUpdate shows the price, and a click hands the bound info to DidClick.
 */
using System;
using UnityEngine;

public class UIRecoverShopItemBuy : IRecoverShopItem
{
	public void Init(ShopItemInfo info)
	{
		base.InitInternalLabel(false);
		base.InitInternalSprite();
		this.m_Info = info;
		// View priority is written with two digits, e.g. 3 gives ShopItem_03.
		base.gameObject.name = "ShopItem_" + this.m_Info.ViewPriority.ToString("00");
		this._SpriteName = this.m_Info.SpriteName;
		this._TexInfo.spriteName = Localization.Localize("TEX_SHOP_INFO_" + this.m_Info.ShopItemId.ToString("x8"));
		this._TexInfo.MakePixelPerfect();
	}

	public override void TextureChange(ItemIconAtlas atlas)
	{
		if (!atlas.isInit)
		{
			return;
		}
		// Uses the bound info's sprite name, the same value Init stores in _SpriteName.
		atlas.SetSprite(this._IconSprite, this.m_Info.SpriteName);
	}

	public override void DispUpdate()
	{
		this.Labels["Label"].text = this.m_Info.Price.ToString();
	}

	private void onClickBuy()
	{
		if (this.DidClick != null)
		{
			this.DidClick(this.m_Info);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Drops the click handler so it is not called after destruction.
		this.DidClick = null;
	}

	public Action<ShopItemInfo> DidClick;

	[SerializeField]
	private UISprite _TexInfo;

	private ShopItemInfo m_Info;
}
