// Stand-in for the game's server: a player's colosseum standing (leagues joined, rivals fought) and arena medals.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>The player's standing in one league of one colosseum.</summary>
		public class League
		{
			public int Point;
			public int Win;
			public int Lose;
			public int Chain;
			public int Least;						// battles left in the session
			public List<int> RivalStates = new List<int>();	// per rival (session index): 0 not fought, 1 won, 2 lost
		}

		public int Medal;
		public int ColosseumTicketPurchase;			// tickets bought with coins
		public int ColosseumWin;					// totals over all colosseums
		public int ColosseumLose;
		public int JoinedColosseum;					// the colosseum and league joined last (JoinedLeague -1 for none)
		public int JoinedLeague = -1;
		public Dictionary<long, League> Leagues = new Dictionary<long, League>();	// colosseum * 1000 + league index
		public Dictionary<int, int> MedalShop = new Dictionary<int, int>();		// medal shop row: times exchanged

		/// <summary>null when the player has never joined the league.</summary>
		public League FindLeague( int colosseum, int league )
		{
			League l;
			Leagues.TryGetValue( colosseum * 1000L + league, out l );
			return l;
		}
	}
}
