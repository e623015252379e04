// Stand-in for the game's server: a player's trades (card and item exchanges), kept in memory.
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		/// <summary>
		/// A trade with another player, kept by both: the offerer's cards and items (out of its own until the trade ends) for the
		/// card templates and items it asks for.
		/// </summary>
		public class Trade
		{
			public bool Mine;				// this player made the offer
			public int State;				// RocTrade.State
			public bool IsNew;
			public ulong RegisterDate;
			public List<int> Send = new List<int>();		// the card template ids offered
			public List<int> Request = new List<int>();		// the card template ids asked for
			public List<int[]> SendItems = new List<int[]>();		// the items offered: [item template id, count]
			public List<int[]> RequestItems = new List<int[]>();	// the items asked for: [item template id, count]
		}

		public Dictionary<int, Trade> Trades = new Dictionary<int, Trade>();	// other player id: the trade with it
		public int TradeSentCount;			// trades sent on TradeSentDay
		public long TradeSentDay = -1;

		public Trade TradeWith( int playerId )
		{
			Trade t;
			return Trades.TryGetValue( playerId, out t ) ? t : null;
		}
	}
}
