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

		/// <summary>
		/// The mission of the quest being played: floor and hex, the rooms entered and the battle rooms won (floor * 1000 + room
		/// index), and the battle room just lost (-1 for none).
		/// </summary>
		public class Mission
		{
			public int QuestId;
			public int ScenarioId;
			public int Floor;
			public int Hex;
			public List<int> RoomsDone = new List<int>();
			public List<int> RoomsWon = new List<int>();
			public int LostRoom = -1;
			public Dictionary<int, int> Answers = new Dictionary<int, int>();	// a branch's right side (floor * 1000 + hex)
			public Dictionary<int, int> Misses = new Dictionary<int, int>();	// wrong choices made at a branch
			public int FromBranch = -1;		// the branch hex of the last step, until its choice is settled
			public List<int> SquaresDone = new List<int>();	// the squares settled (floor * 1000 + hex)
		}

		public Dictionary<int, Quest> Quests = new Dictionary<int, Quest>();
		public Mission CurrentMission;	// null when no mission quest is being played
	}
}
