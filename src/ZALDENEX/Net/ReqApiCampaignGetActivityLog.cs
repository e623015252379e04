/*
 * Posts find and count as ints beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CAMPAIGN_GET_ACTIVITY_LOG</summary>
	public class ReqApiCampaignGetActivityLog : ReqApiBase
	{
		public int find;
		public int count;
	}
}
