/*
 * Posts one int, is_issue, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COLLECTION_GET_CARDLIST_ALL</summary>
	public class ReqApiCollectionGetCardlistAll : ReqApiBase
	{
		public int is_issue;
	}
}
