/*
 * Posts item_template_id, quantity and unitprice as ints, and receipt and signature as strings.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COIN_PURCHASE_GOOGLEPLAY</summary>
	public class ReqApiCoinPurchaseGoogleplay : ReqApiBase
	{
		public int item_template_id;
		public int quantity;
		public string receipt;
		public string signature;
		public int unitprice;
	}
}
