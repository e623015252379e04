// Stand-in for the game's server: the coin shop commands. Coins are credited only for a Google Play receipt the stand-in
// has not seen (the receipt and its signature must be there); bonus events come from the Tm_bonus_* tables; a deposit
// product (Tm_coin_deposit) also pays coins once a day for its days.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		public const int ERR_PURCHASE_EXISTS = 20;
		private const int ROC_COIN_BONUS_EVENT = 16;
		private const int ROC_COIN_BONUS_EVENT_COIN = 17;
		private const int ROC_COIN_BONUS_EVENT_ITEM = 18;
		private const int ROC_COIN_DEPOSIT = 19;
		private const int ROC_COIN_DEPOSIT_LIST = 20;
		private const int ROC_COIN_SHOP = 21;
		private const int ROC_COIN_SHOP_LIST = 22;
		private const int PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM = 34;
		private const int ASYNC_PURCHASE_MONTH = 8;		// RocPlayerAsync slots
		private const int ASYNC_COIN_PURCHASED = 25;

		partial void AddShopCommands()
		{
			m_jobCommands["coin_bonus_event"] = CoinBonusEvent;
			m_jobCommands["user_register_birth_datetime"] = UserRegisterBirthDatetime;
			m_jobCommands["coin_purchase_googleplay"] = CoinPurchaseGoogleplay;
			m_jobCommands["coin_get_coin_shop_list"] = CoinGetCoinShopList;
			m_jobCommands["coin_get_deposit_list"] = CoinGetDepositList;
		}

		private int CoinBonusEvent( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			objects.Add( RocCoinBonusEvent( a, now ) );
			return SUCCESS;
		}

		/// <summary>The open events: coin events (Tm_bonus_coin_event: id, start, end, bonuses per player) and item events.</summary>
		private object[] RocCoinBonusEvent( Account a, ulong now )
		{
			List<object> coins = new List<object>();
			foreach( object[] ev in OpenEvents( "Tm_bonus_coin_event", now ) ) {
				int used;
				a.CoinBonusUsed.TryGetValue( Convert.ToInt32( ev[0] ), out used );
				coins.Add( new object[] { ROC_COIN_BONUS_EVENT_COIN, ev[0], ev[2], Convert.ToInt32( ev[3] ) - used } );
			}
			List<object> items = new List<object>();
			foreach( object[] ev in OpenEvents( "Tm_bonus_item_event", now ) ) {
				int id = Convert.ToInt32( ev[0] ), paid, next = 0, need = 0;
				a.ItemEventPurchase.TryGetValue( id, out paid );
				foreach( object[] step in ItemSteps( id ) ) {
					next = Convert.ToInt32( step[1] );
					need = Convert.ToInt32( step[2] ) - paid;
					if( need > 0 ) {
						break;
					}
					next++;
					need = 0;
				}
				items.Add( new object[] { ROC_COIN_BONUS_EVENT_ITEM, id, ev[2], "", next, need } );
			}
			return new object[] { ROC_COIN_BONUS_EVENT, coins.ToArray(), items.ToArray() };
		}

		/// <summary>birth_type 0 under twenty, 1 twenty or older.</summary>
		private int UserRegisterBirthDatetime( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			string type = Field( form, "birth_type" );
			if( type != "0" && type != "1" ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.BirthType = int.Parse( type );
			return SUCCESS;
		}

		/// <summary>
		/// The receipt is the store's purchase JSON; its product must be the item's Tm_android_shop_list row and its order
		/// new. Credits the row's coins, the open coin event's bonus and the item events' steps, and adds the row's price
		/// to this month's total. Answers the player's coins (RocPlayerAsync) and the events left.
		/// </summary>
		private int CoinPurchaseGoogleplay( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			// The client escapes receipt and signature once more (WWW.EscapeURL).
			string receipt = Uri.UnescapeDataString( Field( form, "receipt" ) );
			string signature = Uri.UnescapeDataString( Field( form, "signature" ) );
			int itemId = IntField( form, "item_template_id" );
			object[] product = Array.Find( m_data.Rows( "Tm_android_shop_list" ), r => Convert.ToInt32( ( (object[])r )[0] ) == itemId ) as object[];
			string orderId = null, productId = null;
			try {
				using( JsonDocument doc = JsonDocument.Parse( receipt ) ) {
					orderId = doc.RootElement.GetProperty( "orderId" ).GetString();
					productId = doc.RootElement.GetProperty( "productId" ).GetString();
				}
			} catch( Exception ) {
				// not the store's purchase JSON
			}
			if( product == null || signature.Length == 0 || string.IsNullOrEmpty( orderId ) || productId != (string)product[1] ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( m_state.Players.Exists( p => p.Receipts.Contains( orderId ) ) ) {
				return ERR_PURCHASE_EXISTS;
			}
			a.Receipts.Add( orderId );
			int coin = Convert.ToInt32( product[2] ), price = Convert.ToInt32( product[3] );
			foreach( object[] ev in OpenEvents( "Tm_bonus_coin_event", now ) ) {
				int id = Convert.ToInt32( ev[0] ), used;
				a.CoinBonusUsed.TryGetValue( id, out used );
				object[] bonus = Array.Find( m_data.Rows( "Tm_bonus_coin_android" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id && Convert.ToInt32( ( (object[])r )[1] ) == itemId ) as object[];
				if( bonus != null && used < Convert.ToInt32( ev[3] ) ) {
					a.CoinBonusUsed[id] = used + 1;
					coin += Convert.ToInt32( bonus[2] );
				}
			}
			foreach( object[] ev in OpenEvents( "Tm_bonus_item_event", now ) ) {
				int id = Convert.ToInt32( ev[0] ), paid;
				a.ItemEventPurchase.TryGetValue( id, out paid );
				a.ItemEventPurchase[id] = paid + price;
				foreach( object[] step in ItemSteps( id ) ) {
					int need = Convert.ToInt32( step[2] );
					if( paid < need && need <= paid + price && Convert.ToInt32( step[3] ) != 0 ) {
						AddPresent( a, PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM, now, Convert.ToInt32( step[3] ), Convert.ToInt32( step[4] ), Convert.ToInt32( step[5] ) );
					}
				}
			}
			DateTime date = DateTimeOffset.FromUnixTimeSeconds( (long)now ).UtcDateTime;
			if( a.PurchaseMonthKey != date.Year * 12 + date.Month ) {
				a.PurchaseMonthKey = date.Year * 12 + date.Month;
				a.PurchaseMonth = 0;
			}
			a.PurchaseMonth += price;
			object[] deposit = Array.Find( m_data.Rows( "Tm_coin_deposit" ), r => Convert.ToInt32( ( (object[])r )[0] ) == itemId ) as object[];
			if( deposit != null ) {
				a.Deposits.Add( new ulong[] { (ulong)itemId, now, now, Convert.ToUInt64( deposit[1] ), 0 } );
			}
			a.Coin += coin;
			a.CoinPurchased += coin;
			object[] async = PlayerAsync( a, now );
			async[ASYNC_PURCHASE_MONTH] = a.PurchaseMonth;
			async[ASYNC_COIN_PURCHASED] = a.CoinPurchased;
			objects.Add( async );
			objects.Add( RocCoinBonusEvent( a, now ) );
			return SUCCESS;
		}

		/// <summary>The coin shop items the player has bought and how many of each.</summary>
		private int CoinGetCoinShopList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			// Every row of the coin shop, with the times this player bought it (0 for none).
			List<object> list = new List<object>();
			foreach( object[] row in m_data.Rows( "Tm_coin_shop_list" ) ) {
				int id = Convert.ToInt32( row[0] ), bought;
				a.CoinShop.TryGetValue( id, out bought );
				list.Add( new object[] { ROC_COIN_SHOP, id, bought, a.CreateDate, now } );
			}
			objects.Add( new object[] { ROC_COIN_SHOP_LIST, list.ToArray() } );
			return SUCCESS;
		}

		/// <summary>
		/// The deposits: each whole day since the last look pays the row's daily coins until its days run out
		/// (a deposit is { item, issued, after, days left, days paid }). Answers the player's coins and the deposits.
		/// </summary>
		private int CoinGetDepositList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<object> list = new List<object>();
			int left = 0, total = 0;
			foreach( ulong[] d in a.Deposits ) {
				ulong days = Math.Min( d[3], ( now - d[2] ) / DAY );
				object[] row = Array.Find( m_data.Rows( "Tm_coin_deposit" ), r => Convert.ToUInt64( ( (object[])r )[0] ) == d[0] ) as object[];
				a.Coin += (int)days * Convert.ToInt32( row[2] );
				d[2] += days * DAY;
				d[3] -= days;
				d[4] += days;
				left += (int)d[3];
				total += (int)( d[3] + d[4] );
				list.Add( new object[] { ROC_COIN_DEPOSIT, d[1], d[2], d[3], d[4] } );
			}
			objects.Add( PlayerAsync( a, now ) );
			objects.Add( new object[] { ROC_COIN_DEPOSIT_LIST, left, total, list.ToArray() } );
			return SUCCESS;
		}

		/// <summary>Rows of an event table (id, start, end, ...) open now.</summary>
		private List<object[]> OpenEvents( string table, ulong now )
		{
			List<object[]> open = new List<object[]>();
			foreach( object[] row in m_data.Rows( table ) ) {
				if( Convert.ToUInt64( row[1] ) <= now && now <= Convert.ToUInt64( row[2] ) ) {
					open.Add( row );
				}
			}
			return open;
		}

		/// <summary>An item event's steps (Tm_bonus_item) in bonus_index order.</summary>
		private List<object[]> ItemSteps( int id )
		{
			List<object[]> steps = new List<object[]>();
			foreach( object[] row in m_data.Rows( "Tm_bonus_item" ) ) {
				if( Convert.ToInt32( row[0] ) == id ) {
					steps.Add( row );
				}
			}
			steps.Sort( ( x, y ) => Convert.ToInt32( x[1] ).CompareTo( Convert.ToInt32( y[1] ) ) );
			return steps;
		}
	}
}
