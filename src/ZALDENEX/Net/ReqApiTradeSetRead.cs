namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_SET_READ</summary>
	public class ReqApiTradeSetRead : ReqApiBase
	{
		/// <summary>
		/// Posts one int, target_player_id, beside the common account_id and app_version fields.
		/// </summary>
		public int target_player_id;
	}
}
