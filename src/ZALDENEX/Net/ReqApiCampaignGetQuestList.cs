namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CAMPAIGN_GET_QUEST_LIST (only the common fields)</summary>
	public class ReqApiCampaignGetQuestList : ReqApiBase
	{
	}
}
