/*
 * Posts page and count as ints beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_GET_LIST</summary>
	public class ReqApiFriendGetList : ReqApiBase
	{
		public int page;
		public int count;
	}
}
