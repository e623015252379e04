/*
 * Fills the campaign term labels: the start and end dates, converted from Unix time to JST, go
 * through a localized date pattern and are joined by a dash, and the end time's hours, minutes and
 * seconds go through a second localized pattern.
 */
using UnityEngine;

public class CUIQuestListTerm : MCView
{
	public void Init()
	{
		InitInternalLabel(false);

		PlayerCampaignInfo campaign = GameMng.Inst.PlayerInfo.Campaign;
		
		// 期限
		string strf	= Localization.Localize( "CAMPAIGN_LIST_DATE_00" );
		System.DateTime dt = ZALDENEX.UnixTimeHelper.GetDateTimeJST( campaign.StartDateTime );
		Labels[ "Label_dey01" ].text = string.Format( strf , dt.ToString( "yyyy" ), dt.Month,  dt.ToString( "dd" ) )+ " – ";

		dt = ZALDENEX.UnixTimeHelper.GetDateTimeJST( campaign.EndDateTime );
		Labels[ "Label_dey01" ].text += string.Format( strf, dt.ToString( "yyyy" ), dt.Month,	dt.ToString( "dd" ) );

		strf = Localization.Localize( "CAMPAIGN_LIST_DATE_01" );
		strf = string.Format( strf, dt.ToString( "HH" ), dt.ToString( "mm" ), dt.ToString( "ss" ) );
		Labels[ "Label_time" ].text = strf;
	}
}
