/*
 * Posts one int, target_player_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_CANCEL</summary>
	public class ReqApiTradeCancel : ReqApiBase
	{
		public int target_player_id;
	}
}
