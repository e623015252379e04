using System;
using ZALDENEX.Net;

/// <summary>
/// Web-view page URLs: host (the Tm_webview_host table) + "/webview/" + the page name (the
/// NetCommandWebview name without REQ_WEBVIEW_, lower case) + "?account_id=..." and the page's
/// own parameters.
/// </summary>
public static class ZALDENEXWebAPI
{
	public static string urlIndex()
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_INDEX, "" );
	}

	public static string urlLoginBonus()
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_LOGINBONUS, "" );
	}

	public static string urlColosseumTop()
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_COLOSSEUM, "" );
	}

	/// <summary>The reward page of one league of an arena.</summary>
	public static string urlColosseumReward( int colosseumId, int leagueIndex )
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_COLOSSEUM_LEAGUE, "&colosseum_id=" + colosseumId + "&league_index=" + leagueIndex );
	}

	public static string urlCampaign( int campaignId )
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_CAMPAIGN, "&campaign_id=" + campaignId );
	}

	public static string urlInvite( int inviteType )
	{
		return Url( NetCommandWebview.REQ_WEBVIEW_INVITE, "&type=" + inviteType );
	}

	private static string Url( NetCommandWebview page, string query )
	{
		string host = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_webview_host>().items[0].host;
		string name = page.ToString().Substring( "REQ_WEBVIEW_".Length ).ToLower();
		string accountId = ZALDENEXApp.SharedInstance.LocalData.Login.EncryptedAccountID;
		return host.TrimEnd( '/' ) + "/webview/" + name + "?account_id=" + Uri.EscapeDataString( accountId ) + query;
	}
}
