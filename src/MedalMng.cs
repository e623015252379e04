using System;
using ZALDENEX.Net;

/// <summary>
/// メダル交換所: the medal shop list (what the player has exchanged so far) from
/// MEDAL_GET_MEDAL_SHOP_LIST.
/// </summary>
public class MedalMng
{
	private RocMedalShop[] m_ShopList = new RocMedalShop[0];

	public RocMedalShop[] ShopList { get { return m_ShopList; } }

	/// <summary>メダルショップリストの取得。didEnd は成功で true</summary>
	public void ReqMedalGetMedalShopList( Action<bool> didEnd )
	{
		NetCommand.REQ_API_MEDAL_GET_MEDAL_SHOP_LIST.ToRequest().ConnectToServer( ( res ) =>
		{
			if( !res.IsError )
			{
				RocMedalShopList list = res.Find( ServerClassCode.RocMedalShopList ) as RocMedalShopList;
				m_ShopList = ( list != null && list.MedalShopList != null ) ? list.MedalShopList : new RocMedalShop[0];
			}
			if( didEnd != null )
			{
				didEnd( !res.IsError );
			}
		});
	}
}
