// Stand-in for the game's server: an account's part in the campaign (team event), kept in memory.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>A campaign quest of the player (RocCampaignQuest); State follows CampaignDefine.EQuestState.</summary>
		public class CampaignQuest
		{
			public int QuestId;
			public int State;
			public bool IsNew = true;	// until SET_QUEST_READ
			public int HuntCount;		// zombies hunted for it (RocCampaignQuest.HuntZombieCount)
			public int MissionCount;	// mission events done for it (MissionEventCount)
		}

		/// <summary>One line of the team's activity log (RocCampaignActivity): a count added to a quest, or its clear.</summary>
		public class CampaignActivity
		{
			public int QuestId;
			public ulong Date;
			public bool IsClear;
			public int HuntAdd;
			public int MissionAdd;
			public int HuntCount;		// the quest's count after it
			public int MissionCount;
		}

		public int CampaignId;			// the campaign the player registered in, 0 for none
		public int CampaignTeam;		// 1.., 0 while in no team
		public bool CampaignStartRead;
		public bool CampaignCloseRead;
		public bool CampaignCompleteRead;
		public Dictionary<int, CampaignQuest> CampaignQuests = new Dictionary<int, CampaignQuest>();
		public List<CampaignActivity> CampaignActivities = new List<CampaignActivity>();
	}
}
