/*
 * Posts one int, item_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COIN_CONSUME</summary>
	public class ReqApiCoinConsume : ReqApiBase
	{
		public int item_template_id;
	}
}
