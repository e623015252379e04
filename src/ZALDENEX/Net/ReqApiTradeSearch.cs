/*
 * Posts one string, player_name, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_SEARCH</summary>
	public class ReqApiTradeSearch : ReqApiBase
	{
		public string player_name;
	}
}
