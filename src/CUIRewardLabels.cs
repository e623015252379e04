/*
 * Fills two reward slots for each of four ranks. Team quests read rewards per rank; other quests
 * have rewards only for rank A and get a new QuestRewardInfo for the other ranks. Rewards that are
 * not valid show "---" with the count label hidden.
 */
using UnityEngine;

public class CUIRewardLabels : MCView
{
	public void Init( CampaignQuestInfo info )
	{
		InitInternalLabel (false);

		SetReward (info, CampaignDefine.ERank.eA);
		SetReward (info, CampaignDefine.ERank.eB);
		SetReward (info, CampaignDefine.ERank.eC);
		SetReward (info, CampaignDefine.ERank.eD);
	}

	private void SetReward( CampaignQuestInfo info, CampaignDefine.ERank rank )
	{
		QuestRewardInfo reward = null;
		int index = 0;
		string rankChar = rank.ToString();
		// Takes the letter after the enum's "e" prefix, so "eB" gives "B".
		rankChar = rankChar.Substring(1,1);

		do
		{
			// The index is incremented before the label names are built, so rewards 0 and 1 fill
			// labels such as "Label_rewrdB1" and "Label_rewrdB2".
			GetReward( info, rank, index++, out reward );
			if( reward.isValid )
			{
				Labels[ "Label_rewrd" + rankChar + index ].SetLavelWithScaling( reward.Name );
				bool isJP = Localization.instance.StartingLanguage == NCLanguage.Japanese;
				// The count is prefixed with "x" only when the starting language is Japanese.
				Labels[ "Label_rewrd" + rankChar + index + "_No" ].text = (isJP ? "x" : string.Empty) + reward.Num;
			}else
			{
				Labels[ "Label_rewrd" + rankChar + index ].text = "---";
				Labels[ "Label_rewrd" + rankChar + index + "_No" ].text = string.Empty;
				Labels[ "Label_rewrd" + rankChar + index + "_No" ].enabled = false;
			}
		}while( index < 2 );
	}

	private void GetReward( CampaignQuestInfo info, CampaignDefine.ERank rank, int index, out QuestRewardInfo reward )
	{
		if (info.isTeamQuest) {
			reward = info.GetCampaignReward(rank, index);
			return;
		}
		
		if (rank == CampaignDefine.ERank.eA) {
		    reward = info.GetCampaignReward(index);
			return;
		}
		
		reward = new QuestRewardInfo();
		return;

	}


}
