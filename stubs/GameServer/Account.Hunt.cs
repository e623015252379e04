// Stand-in for the game's server: an account's hunts (the running hunt, the cards it met and won), kept in memory.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>A zombie of a hunt: the card it carries (RocHuntCard).</summary>
		public class HuntCard
		{
			public int Index;			// the hunt card index, unique in its hunt
			public int TemplateId;
			public int Personality;
			public int Hp;
		}

		/// <summary>A hunt between HUNT_START and HUNT_END.</summary>
		public class HuntRun
		{
			public int HuntTemplateId;
			public int Course;			// the ticket kind used (ServerDefine); 0 the normal ticket
			public List<HuntCard> Cards = new List<HuntCard>();
			public HuntCard Charity;	// given when no zombie was caught
			public int GimmickKills;	// zombies a gimmick killed (HUNT_END gimmick_list)
		}

		public HuntRun RunningHunt;								// null when no hunt runs
		public HuntRun LastHunt;								// the hunt that ended last, with the cards won
		public List<int> HuntedCardIds = new List<int>();		// card templates ever hunted (the completion list)
		public List<int> FeverEffectShown = new List<int>();	// hunts whose fever effect was shown (HUNTFEVER_EFFECT)
		public Dictionary<int, int> FeverGauge = new Dictionary<int, int>();		// hunt template id: its fever gauge
		public Dictionary<int, ulong> FeverEnd = new Dictionary<int, ulong>();	// hunt template id: the end of its running fever
		public Dictionary<int, int> CoursePlays = new Dictionary<int, int>();	// hunt template id * 100 + course index: hunts played
		public int HuntsEnded;
	}
}
