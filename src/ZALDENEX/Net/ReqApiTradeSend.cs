/*
 * Holds a target player and six int arrays; ReqApiTradeResend derives from this class, so it has
 * the same fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_SEND</summary>
	public class ReqApiTradeSend : ReqApiBase
	{
		public int target_player_id;
		public int[] card_list;
		public int[] request_card_list;
		public int[] item_list;
		public int[] item_num_list;
		public int[] request_item_list;
		public int[] request_item_num_list;
	}
}
