// Stand-in for the game's server: an account's quests and its mission (dungeon) position, kept in memory.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>A quest the player has (RocQuest); State follows QuestDefine.EState.</summary>
		public class Quest
		{
			public int TemplateId;
			public int State;
			public ulong StartDate;
			public int ClearCount;
		}

		/// <summary>The mission of the quest being played: floor and hex, and the rooms entered (floor * 1000 + room index).</summary>
		public class Mission
		{
			public int QuestId;
			public int ScenarioId;
			public int Floor;
			public int Hex;
			public List<int> RoomsDone = new List<int>();
		}

		public Dictionary<int, Quest> Quests = new Dictionary<int, Quest>();
		public Mission CurrentMission;	// null when no mission quest is being played
	}
}
