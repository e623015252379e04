/*
 * Posts target_player_id, hunt_template_id and hunt_card_index as ints beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_PRESENT_HUNT</summary>
	public class ReqApiFriendPresentHunt : ReqApiBase
	{
		public int target_player_id;
		public int hunt_template_id;
		public int hunt_card_index;
	}
}
