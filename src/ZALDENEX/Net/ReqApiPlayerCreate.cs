/*
 * Posts player_name, player_name_base and invite_code, all strings, beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PLAYER_CREATE</summary>
	public class ReqApiPlayerCreate : ReqApiBase
	{
		public string player_name;
		public string player_name_base;
		public string invite_code;
	}
}
