using System;
using ZALDENEX.Net;

/// <summary>
/// メダル交換所: the medals held and the medal shop list (what the player has exchanged so far) from
/// MEDAL_GET_MEDAL_SHOP_LIST and MEDAL_CONSUME.
/// </summary>
public class MedalMng
{
	private RocMedalShop[] m_ShopList = new RocMedalShop[0];

	/// <summary>所持メダル数</summary>
	public int Medal { get; private set; }

	/// <summary>メダルショップリストの取得。didEnd は成功で true</summary>
	public void ReqMedalGetMedalShopList( Action<bool> didEnd )
	{
		Send( NetCommand.REQ_API_MEDAL_GET_MEDAL_SHOP_LIST.ToRequest(), didEnd );
	}

	/// <summary>メダルで交換(Tm_medal_shop_list の item_template_id)。didEnd は成功で true</summary>
	public void ReqMedalConsume( int itemTemplateId, Action<bool> didEnd )
	{
		ReqApiMedalConsume req = (ReqApiMedalConsume)NetCommand.REQ_API_MEDAL_CONSUME.ToRequest();
		req.item_template_id = itemTemplateId;
		Send( req, didEnd );
	}

	/// <summary>その行を交換した回数</summary>
	public int GetExchangeCount( int itemTemplateId )
	{
		RocMedalShop shop = Array.Find( m_ShopList, s => s.ItemTemplateId == itemTemplateId );
		return ( shop != null ) ? shop.Count : 0;
	}

	private void Send( ReqApiBase req, Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( req, ( success ) =>
		{
			RocMedalShopList list = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.Find( ServerClassCode.RocMedalShopList ) as RocMedalShopList;
			RocPlayerSync sync = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.Find( ServerClassCode.RocPlayerSync ) as RocPlayerSync;
			if( success && list != null )
			{
				m_ShopList = ( list.MedalShopList != null ) ? list.MedalShopList : new RocMedalShop[0];
			}
			if( success && sync != null )
			{
				Medal = sync.Medal;
			}
			if( didEnd != null )
			{
				didEnd( success );
			}
		});
	}
}
