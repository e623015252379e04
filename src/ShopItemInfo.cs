/*
 * Wraps one coin-shop master row for display and ordering. Rows with gain type 2 unpack up to five
 * contained items, and the entry counts as valid when at least one of them is valid; rows of other
 * gain types never become valid. GetList filters the master rows by gain type and sorts them so
 * that valid entries come first by view priority, then by shop item id.
 */
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public class ShopItemInfo
{
	public ShopItemInfo(Tm_coin_shop_list_list item)
	{
		this.m_Item = item;
		if (this.m_Item == null)
		{
			return;
		}
		if (item.gain_type == 2)
		{
			// One slot per EIdx value below Max, so the literal 5 matches (int)EIdx.Max.
			this.m_List = new ItemInfo[5];
			for (int i = 0; i < 5; i++)
			{
				ItemInfo itemInfo = new ItemInfo(this.m_Item, (ShopItemInfo.EIdx)i);
				this.m_List[i] = itemInfo;
				// OR-ing keeps the entry valid as soon as any single slot is valid.
				this.m_isValid |= itemInfo.isValid;
			}
		}
	}

	public static List<ShopItemInfo> GetList(int type)
	{
		List<ShopItemInfo> list = new List<ShopItemInfo>();
		Tm_coin_shop_list_list[] tmCoinShopList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList();
		if (tmCoinShopList != null)
		{
			for (int i = 0; i < tmCoinShopList.Length; i++)
			{
				if (tmCoinShopList[i].gain_type == type)
				{
					list.Add(new ShopItemInfo(tmCoinShopList[i]));
				}
			}
		}
		list.Sort(delegate(ShopItemInfo x, ShopItemInfo y)
		{
			// For gain type 2 an invalid x is always placed after y.
			if (type == 2 && !x.isValid)
			{
				return 1;
			}
			if (x.ShopItemId == y.ShopItemId)
			{
				return 0;
			}
			if (x.ViewPriority == y.ViewPriority)
			{
				// Equal priorities fall back to ascending id order.
				return (x.ShopItemId >= y.ShopItemId) ? 1 : -1;
			}
			// Invalid entries report int.MaxValue, so they sort after valid ones; e.g. priorities
			// 3 and 1 put the priority-1 entry first.
			return (x.ViewPriority >= y.ViewPriority) ? 1 : -1;
		});
		return list;
	}

	public bool isValid
	{
		get
		{
			return this.m_Item != null && this.m_isValid;
		}
	}

	public string SpriteName
	{
		get
		{
			// The id is written as eight lowercase hex digits, e.g. 255 gives the key
			// TEX_SHOP_ITEM_000000ff.
			return Localization.Localize("TEX_SHOP_ITEM_" + this.ShopItemId.ToString("x8"));
		}
	}

	public int ShopItemId
	{
		get
		{
			return (this.m_Item != null) ? this.m_Item.item_template_id : -1;
		}
	}

	public int ViewPriority
	{
		get
		{
			return (!this.isValid) ? int.MaxValue : this.m_Item.view_priority;
		}
	}

	public int Price
	{
		get
		{
			return (this.m_Item != null) ? this.m_Item.coin : -1;
		}
	}

	public int Value
	{
		get
		{
			return (this.m_Item != null) ? this.m_Item.gain_value : -1;
		}
	}

	public string ProductName
	{
		get
		{
			switch (this.m_Item.gain_type)
			{
			case 2:
				if (this.isValid && this.m_List != null)
				{
					if (this.m_List.Length == 0)
					{
						return "???";
					}
					return this.m_List[0].Name;
				}
				break;
			case 6:
				// Gain type 6 always shows the coliseum ticket name without reading the item list.
				return Localization.Localize("ITEM_NAME_COLISEUM_TICKET");
			}
			return "???";
		}
	}

	public int PurchasesNum
	{
		get
		{
			// Defaults to 1 whenever there is no valid first contained item to read a count from.
			if (!this.isValid || this.m_List == null)
			{
				return 1;
			}
			if (this.m_List.Length == 0)
			{
				return 1;
			}
			return this.m_List[0].Item_Count;
		}
	}

	private Tm_coin_shop_list_list m_Item;

	private ItemInfo[] m_List;

	private bool m_isValid;

	public enum EIdx
	{
		Item0,
		Item1,
		Item2,
		Ext0,
		Ext1,
		Max
	}
}
