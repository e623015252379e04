namespace ZALDENEX.Net
{
	/// <summary>REQ_API_TRADE_SEND</summary>
	public class ReqApiTradeSend : ReqApiBase
	{
		public int target_player_id;
		public int[] card_list;
		public int[] request_card_list;
	}
}
