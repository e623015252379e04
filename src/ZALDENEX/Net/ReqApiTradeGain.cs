/*
 * Posts target_player_id and the int array card_list beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_GAIN</summary>
	public class ReqApiTradeGain : ReqApiBase
	{
		public int target_player_id;
		public int[] card_list;
	}
}
