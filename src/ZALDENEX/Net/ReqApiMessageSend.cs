/*
 * Posts target_player_id as an int and subject and message as strings.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MESSAGE_SEND</summary>
	public class ReqApiMessageSend : ReqApiBase
	{
		public int target_player_id;
		public string subject;
		public string message;
	}
}
