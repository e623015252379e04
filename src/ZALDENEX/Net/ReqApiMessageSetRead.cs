/*
 * Posts target_player_id as an int and register_date as a ulong beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MESSAGE_SET_READ</summary>
	public class ReqApiMessageSetRead : ReqApiBase
	{
		public int target_player_id;
		public ulong register_date;
	}
}
