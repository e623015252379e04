/*
 * Posts one int, target_player_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_CHEER</summary>
	public class ReqApiFriendCheer : ReqApiBase
	{
		public int target_player_id;
	}
}
