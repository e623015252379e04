/*
 * Keeps one purchase record per item template. A full list reply replaces all records, and a
 * single purchase reply removes every record for that template before adding the new one. Init
 * must run before any other call, because the list is created there.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// コインショップで買った商品ごとの購入数
/// </summary>
public class PlayerShopInfo
{
	private List<ShopInfo> m_List;

	public void Init()
	{
		m_List = new List<ShopInfo>();
	}

	public void Dispose()
	{
		m_List.Clear();
	}

	/// <summary>購入記録(まだ受け取っていなければ null)</summary>
	public ShopInfo getShopInfoByID( int itemTemplateId )
	{
		return m_List.Find( i => i.ItemTemplateId == itemTemplateId );
	}

	public void UpdateFrom( RocCoinShopList roc )
	{
		m_List.Clear();
		if( roc == null || roc.CoinShopList == null )
		{
			return;
		}
		foreach( RocCoinShop shop in roc.CoinShopList )
		{
			m_List.Add( new ShopInfo( shop ) );
		}
	}

	// 購入の返信: その商品の購入数を差し替える
	public void UpdateFrom( RocCoinShop roc )
	{
		m_List.RemoveAll( i => i.ItemTemplateId == roc.ItemTemplateId );
		m_List.Add( new ShopInfo( roc ) );
	}
}
