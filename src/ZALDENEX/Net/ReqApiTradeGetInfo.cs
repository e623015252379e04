/*
 * Posts one int, target_player_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_GET_INFO</summary>
	public class ReqApiTradeGetInfo : ReqApiBase
	{
		public int target_player_id;
	}
}
