namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CAMPAIGN_GET_ACTIVITY_LIST (only the common fields)</summary>
	public class ReqApiCampaignGetActivityList : ReqApiBase
	{
	}
}
