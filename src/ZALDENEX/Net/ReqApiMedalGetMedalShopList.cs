namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MEDAL_GET_MEDAL_SHOP_LIST (only the common fields)</summary>
	public class ReqApiMedalGetMedalShopList : ReqApiBase
	{
	}
}
