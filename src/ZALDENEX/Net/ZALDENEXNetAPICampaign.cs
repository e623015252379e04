using System;
using ZALDENEX.Net;

/// <summary>Campaigns (team events).</summary>
public class ZALDENEXNetAPICampaign
{
	/// <summary>The campaign state; isUpdate is passed on to the server (is_update 1/0).</summary>
	public void RequestCampaignGet( bool isUpdate, Action<bool> didEnd )
	{
		ReqApiCampaignGet req = (ReqApiCampaignGet)NetCommand.REQ_API_CAMPAIGN_GET.ToRequest();
		req.is_update = isUpdate ? 1 : 0;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestCampaignGetQuestList( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_CAMPAIGN_GET_QUEST_LIST.ToRequest(), didEnd );
	}

	/// <summary>The completion of the campaign's quests has been seen.</summary>
	public void RequestCampaignSetCompleteRead( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_CAMPAIGN_SET_COMPLETE_READ.ToRequest(), didEnd );
	}

	/// <summary>Asks for no entries (count 0), only the log's total count.</summary>
	public void RequestCampaignGetActivityLogFirst( Action<bool> didEnd )
	{
		RequestCampaignGetActivityLog( 0, 0, didEnd );
	}

	/// <summary>count log entries, starting at entry find.</summary>
	public void RequestCampaignGetActivityLog( int find, int count, Action<bool> didEnd )
	{
		ReqApiCampaignGetActivityLog req = (ReqApiCampaignGetActivityLog)NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LOG.ToRequest();
		req.find = find;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>The team members and their counts for the quest.</summary>
	public void RequestCampaignGetTeam( int campaignQuestId, Action<bool> didEnd )
	{
		ReqApiCampaignGetTeam req = (ReqApiCampaignGetTeam)NetCommand.REQ_API_CAMPAIGN_GET_TEAM.ToRequest();
		req.campaign_quest_id = campaignQuestId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestCampaignGetActivityList( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LIST.ToRequest(), didEnd );
	}
}
