/*
 * Pairs one server shop-list entry with its store SKU details so both can be sorted together.
 */
using ZALDENEX.Net;

public class ProductInfoEx
{
	public ProductInfoEx (Tm_android_shop_list_list list, IabSkuDetails detail)
	{
		ShopInfo = list;
		SkuDetail = detail;
	}

	public Tm_android_shop_list_list ShopInfo { get; private set; }
	public IabSkuDetails SkuDetail { get; private set; }
}
