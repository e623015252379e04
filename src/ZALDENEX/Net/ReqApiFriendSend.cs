/*
 * Posts target_player_id as an int and message as a string beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_SEND</summary>
	public class ReqApiFriendSend : ReqApiBase
	{
		public int target_player_id;
		public string message;
	}
}
