/*
 * Builds the recovery shop's buy entries and controls their buttons. Awake creates one
 * UIRecoverShopItemBuy per shop item of the configured service type and forwards their clicks to
 * DidBuy; Start refreshes all entries and paints their icons once the atlas is ready. m_btnValid
 * keeps two flags: bit 0 is the requested button state and bit 1 the state last applied, and
 * Update applies the request each frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRecoverShopList : MCView
{
	public bool isBtnEnable
	{
		get
		{
			return (this.m_btnValid & 1) > 0;
		}
		set
		{
			// Clears bit 0 and sets it from value while keeping bit 1, e.g. 3 set to false gives
			// 2.
			this.m_btnValid = (this.m_btnValid & -2) + ((!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// Number prefixes keep the grid's name sort in list order, e.g. 1_ShopItem_03.
	/// </summary>
	private List<IRecoverShopItem> InitList()
	{
		List<IRecoverShopItem> list = new List<IRecoverShopItem>();
		List<ShopItemInfo> list2 = ShopItemInfo.GetList(this.serviceType);
		int num = 1;
		foreach (ShopItemInfo shopItemInfo in list2)
		{
			UIRecoverShopItemBuy uirecoverShopItemBuy = UnityEngine.Object.Instantiate<UIRecoverShopItemBuy>(this._PrefabItemBase);
			uirecoverShopItemBuy.transform.parent = base.transform;
			uirecoverShopItemBuy.transform.localPosition = Vector3.zero;
			uirecoverShopItemBuy.transform.localScale = Vector3.one;
			uirecoverShopItemBuy.Init(shopItemInfo);
			uirecoverShopItemBuy.name = num.ToString() + "_" + uirecoverShopItemBuy.name;
			uirecoverShopItemBuy.DidClick = delegate(ShopItemInfo obj)
			{
				if (this.DidBuy != null)
				{
					this.DidBuy(obj);
				}
			};
			num++;
		}
		this.m_Grid = base.GetComponent<UIGrid>();
		this.m_Grid.sorted = true;
		return list;
	}

	public void UpdateState()
	{
		// Covers both buy entries and the use entry, since all derive from IRecoverShopItem.
		IRecoverShopItem[] componentsInChildren = base.GetComponentsInChildren<IRecoverShopItem>();
		foreach (IRecoverShopItem recoverShopItem in componentsInChildren)
		{
			recoverShopItem.DispUpdate();
		}
	}

	private void SetEnable(bool enable)
	{
		if (this.m_List == null)
		{
			return;
		}
		// Skips the work when the buttons are already enabled; a disable request is applied again
		// on every call.
		if ((this.m_btnValid & 2) > 0 && enable)
		{
			return;
		}
		UIButtonMessage[] componentsInChildren = base.GetComponentsInChildren<UIButtonMessage>();
		foreach (UIButtonMessage uibuttonMessage in componentsInChildren)
		{
			uibuttonMessage.SetEnable(enable);
		}
		int num = (!enable) ? 0 : 1;
		// Writes both flags together: enable gives 3, disable gives 0. Starting from 1, a request
		// of false gives 2 and then 0 once applied, and a request of true gives 1 and then 3.
		this.m_btnValid = (num << 1) + num;
	}

	private void Awake()
	{
		this.m_List = this.InitList();
		this._UseItemObj.Init();
	}

	private void Start()
	{
		this.UpdateState();
		this.SetEnable(this.isBtnEnable);
		this.m_Atlas.Init(delegate()
		{
			IRecoverShopItem[] componentsInChildren = base.GetComponentsInChildren<IRecoverShopItem>();
			foreach (IRecoverShopItem recoverShopItem in componentsInChildren)
			{
				// Runs only once the atlas has finished initializing, so every entry gets its icon
				// in one pass.
				recoverShopItem.TextureChange(this.m_Atlas);
			}
		});
	}

	private void Update()
	{
		this.SetEnable(this.isBtnEnable);
	}

	[SerializeField]
	private UIRecoverShopItemBuy _PrefabItemBase;

	[SerializeField]
	private UIRecoverShopItemUse _UseItemObj;

	private UIGrid m_Grid;

	private List<IRecoverShopItem> m_List;

	public Action<ShopItemInfo> DidBuy;

	[SerializeField]
	private int serviceType = 2;

	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	private int m_btnValid = 1;
}
