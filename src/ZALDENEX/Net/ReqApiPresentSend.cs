/*
 * Posts target_player_id, a message string and the int arrays card_list, item_list and
 * item_num_list.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PRESENT_SEND</summary>
	public class ReqApiPresentSend : ReqApiBase
	{
		public int target_player_id;
		public string message;
		public int[] card_list;
		public int[] item_list;
		public int[] item_num_list;
	}
}
