namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CAMPAIGN_SET_COMPLETE_READ (only the common fields)</summary>
	public class ReqApiCampaignSetCompleteRead : ReqApiBase
	{
	}
}
