namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CAMPAIGN_GET_TEAM: the team members and their counts for one quest</summary>
	public class ReqApiCampaignGetTeam : ReqApiBase
	{
		public int campaign_quest_id;
	}
}
