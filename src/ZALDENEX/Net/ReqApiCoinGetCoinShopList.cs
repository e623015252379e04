namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COIN_GET_COIN_SHOP_LIST (only the common fields)</summary>
	public class ReqApiCoinGetCoinShopList : ReqApiBase
	{
	}
}
