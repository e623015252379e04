// Stand-in for the game's server: an account's coin purchases (Google Play receipts, this month's total, bonus events).
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class Account
	{
		public long PurchaseMonthKey = -1;		// year * 12 + month of PurchaseMonth
		public int PurchaseMonth;				// yen paid this month
		public int CoinPurchased;				// coins bought in all
		public List<string> Receipts = new List<string>();	// order ids of the receipts credited
		public Dictionary<int, int> CoinBonusUsed = new Dictionary<int, int>();		// coin bonus event id: bonuses given
		public Dictionary<int, int> ItemEventPurchase = new Dictionary<int, int>();	// item bonus event id: yen paid during it
		public List<ulong[]> Deposits = new List<ulong[]>();	// deposit products: item, issued, last paid day, days left, days paid
		public Dictionary<int, int> CoinShop = new Dictionary<int, int>();			// coin shop item template id: count bought
	}
}
