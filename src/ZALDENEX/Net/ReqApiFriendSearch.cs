/*
 * Posts one string, player_name, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_SEARCH</summary>
	public class ReqApiFriendSearch : ReqApiBase
	{
		public string player_name;
	}
}
