/*
 * Posts target_player_id and is_permit as ints beside the common account fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_ANSWER</summary>
	public class ReqApiFriendAnswer : ReqApiBase
	{
		public int target_player_id;
		public int is_permit;
	}
}
