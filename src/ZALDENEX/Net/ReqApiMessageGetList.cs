/*
 * Posts offset and count as ints beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MESSAGE_GET_LIST</summary>
	public class ReqApiMessageGetList : ReqApiBase
	{
		public int offset;
		public int count;
	}
}
