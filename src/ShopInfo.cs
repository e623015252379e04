/*
 * Holds one coin-shop item's template id and purchased count, copied from a RocCoinShop on
 * construction and read-only afterwards.
 */
using ZALDENEX.Net;

/// <summary>
/// コインショップの商品1つの購入済み数
/// </summary>
public class ShopInfo
{
	public ShopInfo( RocCoinShop roc )
	{
		ItemTemplateId = roc.ItemTemplateId;
		Count = roc.Count;
	}

	public int ItemTemplateId { get; private set; }

	/// <summary>購入済みの数</summary>
	public int Count { get; private set; }
}
