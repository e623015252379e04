/*
 * Posts page and count as ints beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PRESENT_GET_LIST</summary>
	public class ReqApiPresentGetList : ReqApiBase
	{
		public int page;
		public int count;
	}
}
