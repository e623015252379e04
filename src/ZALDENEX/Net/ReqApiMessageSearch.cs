/*
 * Posts one string, player_name, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MESSAGE_SEARCH</summary>
	public class ReqApiMessageSearch : ReqApiBase
	{
		public string player_name;
	}
}
