// Stand-in for the game's server: the card commands (decks, gear, merge, re-death, drinks, ability reset, sell, scrap)
// and the card-slot purchase. Results (levels, costs, money) are computed from the cards sent and the master tables.
using System;
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		private const int ROC_CARD_ABILITY_RESET = 9;
		private const int ROC_CARD_EQUIP = 10;
		private const int ROC_CARD_FUSION = 11;
		private const int ROC_CARD_SCRAP = 13;
		private const int ROC_CARD_SELL = 14;
		private const int ROC_GEAR = 37;
		private const int ROC_GEAR_LEVELUP = 38;
		private const int ROC_CARD_VALUE_INFO = 124;
		// RocValueInfo types (GameDefine.EPresent; 11 the card cap, PlayerValueInfo)
		private const int VALUE_CARD = 1, VALUE_ITEM = 2, VALUE_MONEY = 3, VALUE_COIN = 8, VALUE_MAX_CARD = 11, VALUE_EQUIP = 12;
		private const int GAIN_CARD_SLOT = 10;		// Tm_coin_shop_list.gain_type of the card slots
		private const int ITEM_GEM_ABILITY = 7, ITEM_ABILITY_RESET = 9;	// Tm_item types
		private const int ABILITY_RESET_SHOP_ITEM = 9; 	// the coin shop row paid when no reset item is held (ZMEUIAbilityReset)
		private const int MAX_SACRIFICE = 16;

		partial void AddCardCommands()
		{
			m_jobCommands["deck_update"] = DeckUpdate;
			m_jobCommands["deck_dispose"] = DeckDispose;
			m_jobCommands["deck_copy"] = DeckCopy;
			m_jobCommands["card_equip"] = CardEquip;
			m_jobCommands["equip_favorite"] = ( f, a, o, n ) => EquipMark( f, a, o, true );
			m_jobCommands["equip_is_new"] = ( f, a, o, n ) => EquipMark( f, a, o, false );
			m_jobCommands["equip_levelup"] = EquipLevelup;
			m_jobCommands["equip_dispose"] = EquipDispose;
			m_jobCommands["card_fusion"] = CardFusion;
			m_jobCommands["card_reincarnat_prepare"] = CardReincarnatPrepare;
			m_jobCommands["card_reincarnat"] = CardReincarnat;
			m_jobCommands["card_ability_reset"] = CardAbilityReset;
			m_jobCommands["item_consume_gem_param"] = ItemConsumeGemParam;
			m_jobCommands["item_consume_gem_ability"] = ItemConsumeGemAbility;
			m_jobCommands["card_sell"] = CardSell;
			m_jobCommands["card_scrap"] = CardScrap;
			// Card slots; any other coin shop row goes to a coin_consume added before this one.
			JobCommand other;
			m_jobCommands.TryGetValue( "coin_consume", out other );
			m_jobCommands["coin_consume"] = ( f, a, o, n ) => {
				object[] row = CardRow( "Tm_coin_shop_list", IntField( f, "item_template_id" ) );
				if( row != null && Convert.ToInt32( row[1] ) == GAIN_CARD_SLOT ) {
					return CoinConsumeCardSlot( row, a, o, n );
				}
				return ( other != null ) ? other( f, a, o, n ) : ERR_PLAYER_BADREQUEST;
			};
		}

		// ---- decks ----

		/// <summary>The deck of deck_type gets card_list in slot order (-1 empty): owned cards, each once, at least one.</summary>
		private int DeckUpdate( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int type = IntField( form, "deck_type" );
			int[] list = IntListField( form, "card_list" );
			if( type < 0 || type >= a.Decks.Length || list == null || list.Length > Account.DECK_SIZE ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int count = 0;
			for( int i = 0; i < list.Length; i++ ) {
				if( list[i] == Account.NO_CARD ) {
					continue;
				}
				if( a.FindCard( list[i] ) == null || Array.IndexOf( list, list[i] ) != i ) {
					return ERR_PLAYER_BADREQUEST;
				}
				count++;
			}
			if( count == 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			for( int i = 0; i < Account.DECK_SIZE; i++ ) {
				a.Decks[type][i] = ( i < list.Length ) ? list[i] : Account.NO_CARD;
			}
			objects.Add( DeckList( a ) );
			return SUCCESS;
		}

		private int DeckDispose( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int type = IntField( form, "deck_type" );
			if( type < 0 || type >= a.Decks.Length ) {
				return ERR_PLAYER_BADREQUEST;
			}
			for( int i = 0; i < Account.DECK_SIZE; i++ ) {
				a.Decks[type][i] = Account.NO_CARD;
			}
			objects.Add( DeckList( a ) );
			return SUCCESS;
		}

		/// <summary>The deck of deck_type is copied into the other deck.</summary>
		private int DeckCopy( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int type = IntField( form, "deck_type" );
			if( type < 0 || type >= a.Decks.Length ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Array.Copy( a.Decks[type], a.Decks[1 - type], Account.DECK_SIZE );
			objects.Add( DeckList( a ) );
			return SUCCESS;
		}

		private object[] DeckList( Account a )
		{
			return new object[] { ROC_DECK_LIST, new object[] { new object[] { ROC_DECK, 0, a.Decks[0] }, new object[] { ROC_DECK, 1, a.Decks[1] } } };
		}

		// ---- gear ----

		/// <summary>Puts the equipment on the card (equip_index -1 takes the card's off); the one it wore and the card that wore the new one lose it.</summary>
		private int CardEquip( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			int index = IntField( form, "equip_index" );
			Account.Equip equip = a.Equips.Find( e => e.Index == index );
			if( card == null || ( equip == null && index != Account.NO_CARD ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Account.CardGrowth g = a.GrowthOf( card.Index );
			List<object> otherCards = new List<object>(), otherEquips = new List<object>();
			Account.Equip old = a.Equips.Find( e => e.Index == g.Equip );
			if( old != null && old != equip ) {
				old.Card = Account.NO_CARD;
				otherEquips.Add( RocGear( old ) );
			}
			g.Equip = index;
			if( equip != null ) {
				Account.Card wearer = a.FindCard( equip.Card );
				if( wearer != null && wearer != card ) {
					a.GrowthOf( wearer.Index ).Equip = Account.NO_CARD;
					otherCards.Add( FullCard( a, wearer ) );
				}
				equip.Card = card.Index;
			}
			objects.Add( new object[] { ROC_CARD_EQUIP, new object[] { FullCard( a, card ) }, ( equip != null ) ? new object[] { RocGear( equip ) } : new object[0],
				otherCards.ToArray(), otherEquips.ToArray() } );
			return SUCCESS;
		}

		/// <summary>Toggles the favourite mark, or clears the new mark, of the listed equipment; answers the whole list.</summary>
		private int EquipMark( Dictionary<string, string> form, Account a, List<object> objects, bool favorite )
		{
			List<Account.Equip> list = FindEquips( a, IntListField( form, "equip_index_list" ) );
			if( list == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			foreach( Account.Equip e in list ) {
				if( favorite )	e.Favorite = !e.Favorite;
				else			e.IsNew = false;
			}
			List<object> all = new List<object>();
			foreach( Account.Equip e in a.Equips ) {
				all.Add( RocGear( e ) );
			}
			objects.Add( new object[] { ROC_EQUIP_LIST, all.ToArray() } );
			return SUCCESS;
		}

		/// <summary>
		/// Mixes gear: each of exec_levelup_num tries spends the level's kit (or one sacrifice) and need_gp, and succeeds
		/// with the level's probability (Tm_equip_levelup). Sacrifices are consumed; worn or favourite ones are refused.
		/// </summary>
		private int EquipLevelup( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Equip equip = a.Equips.Find( e => e.Index == IntField( form, "equip_index" ) );
			List<Account.Equip> sacrifices = FindEquips( a, IntListField( form, "sacrifice_equip_index_list" ) );
			int kitId = IntField( form, "levelup_kit_item_id" ), tries = IntField( form, "exec_levelup_num" );
			Account.Item kit = ( kitId > 0 ) ? a.Items.Find( i => i.TemplateId == kitId ) : null;
			if( equip == null || sacrifices == null || tries <= 0 || sacrifices.Exists( s => s == equip || s.Card != Account.NO_CARD || s.Favorite )
				|| ( kitId > 0 && ( kit == null || kit.Count < tries ) ) || ( kitId <= 0 && sacrifices.Count < tries ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int gp = 0, success = 0;
			Random random = new Random();
			for( int i = 0; i < tries && equip.Level < equip.LevelMax; i++ ) {
				object[] row = CardRow( "Tm_equip_levelup", equip.Level + 1 );
				gp += ( row != null ) ? Convert.ToInt32( row[3] ) : 0;
				if( row != null && random.Next( 100 ) < Convert.ToInt32( row[1] ) ) {
					equip.Level++;
					success++;
				}
			}
			if( a.Gp < gp ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.Gp -= gp;
			List<object> kits = new List<object>(), gone = new List<object>();
			if( kit != null ) {
				int old = kit.Count;
				kit.Count -= tries;
				kits.Add( CardValue( VALUE_ITEM, kit.TemplateId, kit.Index, kit.Count, old ) );
				a.Items.RemoveAll( i => i.Count <= 0 );
			}
			foreach( Account.Equip s in sacrifices ) {
				a.Equips.Remove( s );
				gone.Add( RocGear( s ) );
			}
			objects.Add( new object[] { ROC_GEAR_LEVELUP, new object[] { RocGear( equip ) }, success, kits.ToArray(), gone.ToArray(), a.Equips.Count, a.Gp } );
			return SUCCESS;
		}

		/// <summary>Throws the listed equipment away (not worn, not favourite); answers the removed ones.</summary>
		private int EquipDispose( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<Account.Equip> list = FindEquips( a, IntListField( form, "equip_index_list" ) );
			if( list == null || list.Count == 0 || list.Exists( e => e.Card != Account.NO_CARD || e.Favorite ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			List<object> gone = new List<object>();
			foreach( Account.Equip e in list ) {
				a.Equips.Remove( e );
				gone.Add( RocGear( e ) );
			}
			objects.Add( new object[] { ROC_EQUIP_LIST, gone.ToArray() } );
			return SUCCESS;
		}

		// ---- merge and re-death ----

		/// <summary>
		/// The base takes the sacrifices' experience (Tm_card.add_exp plus the sacrifice rarity's same-card, same-attribute
		/// or other bonus), largest first; each costs (running level + sacrifice level) * 5 money (MergeCardDeck.MergeEstimate).
		/// </summary>
		private int CardFusion( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			List<Account.Card> sacrifices = Sacrifices( a, card, IntListField( form, "sacrifice_card_list" ), 35 );
			if( sacrifices == null || Convert.ToInt32( CardTm( card )[34] ) != 0 || card.Level >= card.LevelMax ) {
				return ERR_PLAYER_BADREQUEST;
			}
			sacrifices.Sort( ( x, y ) => FusionExp( card, y ).CompareTo( FusionExp( card, x ) ) );
			int cost = 0, exp = card.Exp, level = card.Level;
			foreach( Account.Card s in sacrifices ) {
				cost += ( level + s.Level ) * 5;
				exp += FusionExp( card, s );
				level = LevelOf( exp, card.LevelMax );
			}
			if( a.Gp < cost ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.Gp -= cost;
			card.Exp = exp;
			card.Level = level;
			objects.Add( new object[] { ROC_CARD_FUSION, new object[] { FullCard( a, card ) }, RemoveCards( a, sacrifices ), a.Cards.Count, a.Gp } );
			return SUCCESS;
		}

		/// <summary>
		/// Re-death, first step: a card at its level cap takes re-death points from the sacrifices (Tm_reincarnate_point) for
		/// money (Tm_reincarnate_gp), both capped by its Tm_reincarnate_levelup row. Answers like a merge.
		/// </summary>
		private int CardReincarnatPrepare( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			List<Account.Card> sacrifices = Sacrifices( a, card, IntListField( form, "sacrifice_card_list" ), 33 );
			object[] rate = ( sacrifices != null ) ? ReDeathRate( card ) : null;
			if( rate == null || Convert.ToInt32( CardTm( card )[32] ) != 0 || card.Level < card.LevelMax ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Account.CardGrowth g = a.GrowthOf( card.Index );
			int max = Convert.ToInt32( rate[2] ), maxGp = Convert.ToInt32( rate[3] );
			int rest = ( max > 0 ) ? (int)( (long)maxGp * Math.Max( 0, max - g.ReincarnatePoint ) / max ) : 0;
			int cost = 0, point = g.ReincarnatePoint;
			foreach( Account.Card s in sacrifices ) {
				if( rest <= cost ) {
					break;
				}
				object[] pair = new object[] { CardTm( card )[1], CardTm( card )[2], CardTm( s )[1], CardTm( s )[2] };
				object[] p = CardRow4( "Tm_reincarnate_point", pair ), c = CardRow4( "Tm_reincarnate_gp", pair );
				if( p == null || c == null ) {
					return ERR_PLAYER_BADREQUEST;
				}
				point += Convert.ToInt32( p[4] );
				cost += Convert.ToInt32( c[4] );
			}
			cost = Math.Min( cost, maxGp );
			if( a.Gp < cost ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.Gp -= cost;
			g.ReincarnatePoint = Math.Min( point, max );
			objects.Add( new object[] { ROC_CARD_FUSION, new object[] { FullCard( a, card ) }, RemoveCards( a, sacrifices ), a.Cards.Count, a.Gp } );
			return SUCCESS;
		}

		/// <summary>Re-death: with full points the card starts again at level 1 with the rarity's raised cap (level_max_after).</summary>
		private int CardReincarnat( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			object[] rate = ( card != null ) ? ReDeathRate( card ) : null;
			object[] rarity = ( card != null ) ? CardRow( "Tm_card_rarity", Convert.ToInt32( CardTm( card )[1] ) ) : null;
			if( rate == null || rarity == null || card.Level < card.LevelMax || a.GrowthOf( card.Index ).ReincarnatePoint < Convert.ToInt32( rate[2] ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Account.CardGrowth g = a.GrowthOf( card.Index );
			g.ReincarnateCount++;
			g.ReincarnatePoint = 0;
			card.Level = 1;
			card.Exp = 0;
			card.LevelMax = Convert.ToInt32( rarity[2] );
			objects.Add( FullCard( a, card ) );
			return SUCCESS;
		}

		// ---- drinks and ability reset ----

		/// <summary>A stat drink (Tm_item type 1-6) raises that stat by value * use_num, up to the card's max (Tm_card *_max).</summary>
		private int ItemConsumeGemParam( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
			object[] tm = ( item != null ) ? CardRow( "Tm_item", item.TemplateId ) : null;
			int num = IntField( form, "use_num" ), status = IntField( form, "status" );
			if( card == null || tm == null || num <= 0 || num > item.Count || status < 1 || status > 6 || Convert.ToInt32( tm[1] ) != status ) {
				return ERR_PLAYER_BADREQUEST;
			}
			Account.CardGrowth g = a.GrowthOf( card.Index );
			int limit = Convert.ToInt32( CardTm( card )[6 + 2 * status] );
			if( g.Ext[status - 1] >= limit ) {
				return ERR_PLAYER_BADREQUEST;
			}
			g.Ext[status - 1] = Math.Min( limit, g.Ext[status - 1] + Convert.ToInt32( tm[2] ) * num );
			objects.Add( FullCard( a, card ) );
			objects.Add( UseCardItem( a, item, num ) );
			return SUCCESS;
		}

		/// <summary>An ability drink (type 7) teaches its ability (value): into a free slot, or over delete_ability_slot when all three are taken.</summary>
		private int ItemConsumeGemAbility( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
			object[] tm = ( item != null ) ? CardRow( "Tm_item", item.TemplateId ) : null;
			if( card == null || tm == null || Convert.ToInt32( tm[1] ) != ITEM_GEM_ABILITY ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int ability = Convert.ToInt32( tm[2] ), slot = Array.IndexOf( card.Abilities, 0 );
			if( Array.IndexOf( card.Abilities, ability ) >= 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( slot < 0 ) {
				slot = IntField( form, "delete_ability_slot" );
				if( slot < 0 || slot >= card.Abilities.Length ) {
					return ERR_PLAYER_BADREQUEST;
				}
			}
			card.Abilities[slot] = ability;
			objects.Add( FullCard( a, card ) );
			objects.Add( UseCardItem( a, item, 1 ) );
			return SUCCESS;
		}

		/// <summary>
		/// The card keeps the three abilities listed (-1 its Tm_card ability, 0..4 ability_0..4, each distinct and set, not the set it
		/// holds); it costs the reset item (use_item_flg 0, item_index) or the coin shop row's coins (use_item_flg 1).
		/// </summary>
		private int CardAbilityReset( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.Card card = a.FindCard( IntField( form, "unique_card_id" ) );
			int[] slots = IntListField( form, "ability_index_list" );
			if( card == null || slots == null || slots.Length != card.Abilities.Length ) {
				return ERR_PLAYER_BADREQUEST;
			}
			object[] tmCard = CardTm( card );
			int[] kept = new int[slots.Length];
			for( int i = 0; i < slots.Length; i++ ) {
				kept[i] = ( slots[i] >= -1 && slots[i] <= 4 ) ? Convert.ToInt32( tmCard[20 + slots[i]] ) : 0;
				if( kept[i] == 0 || Array.IndexOf( kept, kept[i] ) < i ) {
					return ERR_PLAYER_BADREQUEST;
				}
			}
			if( Array.TrueForAll( kept, id => Array.IndexOf( card.Abilities, id ) >= 0 ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			object[] value;
			if( IntField( form, "use_item_flg" ) == 0 ) {
				Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
				object[] tm = ( item != null ) ? CardRow( "Tm_item", item.TemplateId ) : null;
				if( tm == null || Convert.ToInt32( tm[1] ) != ITEM_ABILITY_RESET ) {
					return ERR_PLAYER_BADREQUEST;
				}
				value = UseCardItem( a, item, 1 );
			} else {
				object[] row = CardRow( "Tm_coin_shop_list", ABILITY_RESET_SHOP_ITEM );
				if( row == null || a.Coin < Convert.ToInt32( row[4] ) ) {
					return ERR_PLAYER_BADREQUEST;
				}
				a.Coin -= Convert.ToInt32( row[4] );
				value = CardValue( VALUE_COIN, 0, 0, a.Coin, a.Coin + Convert.ToInt32( row[4] ) );
			}
			card.Abilities = kept;
			objects.Add( new object[] { ROC_CARD_ABILITY_RESET, new object[] { FullCard( a, card ) }, new object[] { value } } );
			objects.Add( value );
			return SUCCESS;
		}

		// ---- sell, scrap, card slots ----

		/// <summary>Sells the listed cards (not in a deck, not disable_sell) for their rarity's sell_value.</summary>
		private int CardSell( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<Account.Card> cards = Sacrifices( a, null, IntListField( form, "card_list" ), 30 );
			if( cards == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int old = a.Gp;
			foreach( Account.Card c in cards ) {
				object[] rarity = CardRow( "Tm_card_rarity", Convert.ToInt32( CardTm( c )[1] ) );
				a.Gp += ( rarity != null ) ? Convert.ToInt32( rarity[11] ) : 0;
			}
			objects.Add( new object[] { ROC_CARD_SELL, a.Gp, old } );
			RemoveCards( a, cards, objects );
			return SUCCESS;
		}

		/// <summary>Scraps the listed cards for their Tm_scrap rewards: money, items or gear.</summary>
		private int CardScrap( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<Account.Card> cards = Sacrifices( a, null, IntListField( form, "card_list" ), 30 );
			if( cards == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			List<object> items = new List<object>(), equips = new List<object>(), values = new List<object>();
			int oldGp = a.Gp;
			foreach( Account.Card c in cards ) {
				object[] scrap = CardRow( "Tm_scrap", c.TemplateId );
				for( int r = 0; scrap != null && r < 2; r++ ) {
					int type = Convert.ToInt32( scrap[1 + r * 4] ), id = Convert.ToInt32( scrap[2 + r * 4] ), count = Convert.ToInt32( scrap[4 + r * 4] );
					if( type == VALUE_MONEY ) {
						a.Gp += Convert.ToInt32( scrap[3 + r * 4] ) * count;
					} else if( type == VALUE_ITEM ) {
						Account.Item item = a.Items.Find( i => i.TemplateId == id );
						if( item == null ) {
							a.Items.Add( item = new Account.Item { Index = a.NextIndex++, TemplateId = id } );
						}
						item.Count += count;
						items.Add( CardValue( VALUE_ITEM, id, item.Index, item.Count, item.Count - count ) );
					} else if( type == VALUE_EQUIP ) {
						for( int n = 0; n < count; n++ ) {
							Account.Equip e = new Account.Equip { Index = a.NextIndex++, TemplateId = id, LevelMax = EquipLevelMax(), RegisterDate = now };
							a.Equips.Add( e );
							equips.Add( RocGear( e ) );
						}
					}
				}
			}
			values.Add( CardValue( VALUE_MONEY, 0, 0, a.Gp, oldGp ) );
			objects.Add( new object[] { ROC_CARD_SCRAP, new object[0], items.ToArray(), equips.ToArray(), values.ToArray(), new object[0] } );
			RemoveCards( a, cards, objects );
			return SUCCESS;
		}

		/// <summary>Buys card slots: the row's coins for gain_value more slots, at most count times.</summary>
		private int CoinConsumeCardSlot( object[] row, Account a, List<object> objects, ulong now )
		{
			int id = Convert.ToInt32( row[0] ), coin = Convert.ToInt32( row[4] ), bought;
			a.CoinShop.TryGetValue( id, out bought );
			if( bought >= Convert.ToInt32( row[5] ) || a.Coin < coin ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.CoinShop[id] = bought + 1;
			a.Coin -= coin;
			a.MaxCard += Convert.ToInt32( row[3] );
			objects.Add( new object[] { ROC_COIN_SHOP, id, bought + 1, a.CreateDate, now } );
			objects.Add( CardValue( VALUE_COIN, 0, 0, a.Coin, a.Coin + coin ) );
			objects.Add( CardValue( VALUE_MAX_CARD, 0, 0, a.MaxCard, a.MaxCard - Convert.ToInt32( row[3] ) ) );
			return SUCCESS;
		}

		// ---- helpers ----

		/// <summary>
		/// The listed cards, owned, each once, 1 to 16, none the base, none in a deck and none with the Tm_card flag at
		/// column disable (disable_*_sacrifice or disable_sell) set; null when any rule fails.
		/// </summary>
		private List<Account.Card> Sacrifices( Account a, Account.Card card, int[] list, int disable )
		{
			if( list == null || list.Length == 0 || list.Length > MAX_SACRIFICE || ( card == null && disable != 30 ) ) {
				return null;
			}
			List<Account.Card> cards = new List<Account.Card>();
			foreach( int index in list ) {
				Account.Card c = a.FindCard( index );
				if( c == null || c == card || cards.Contains( c ) || a.DeckPosition( 0, index ) >= 0 || a.DeckPosition( 1, index ) >= 0
					|| Convert.ToInt32( CardTm( c )[disable] ) != 0 ) {
					return null;
				}
				cards.Add( c );
			}
			return cards;
		}

		private object[] RemoveCards( Account a, List<Account.Card> cards )
		{
			object[] indexes = new object[cards.Count];
			for( int i = 0; i < cards.Count; i++ ) {
				indexes[i] = cards[i].Index;
				a.RemoveCard( cards[i].Index );
			}
			return indexes;
		}

		/// <summary>Removes the cards and tells the client each is gone (RocValueInfo of type card, now 0).</summary>
		private void RemoveCards( Account a, List<Account.Card> cards, List<object> objects )
		{
			foreach( object index in RemoveCards( a, cards ) ) {
				objects.Add( CardValue( VALUE_CARD, 0, (int)index, 0, 1 ) );
			}
		}

		private int FusionExp( Account.Card card, Account.Card mate )
		{
			object[] tm = CardTm( mate );
			object[] rarity = CardRow( "Tm_card_rarity", Convert.ToInt32( tm[1] ) );
			int exp = Convert.ToInt32( tm[25] );
			if( rarity != null ) {
				if( mate.TemplateId == card.TemplateId )			exp += Convert.ToInt32( rarity[10] );
				else if( tm[3].Equals( CardTm( card )[3] ) )			exp += Convert.ToInt32( rarity[9] );
				else												exp += Convert.ToInt32( rarity[8] );
			}
			return exp;
		}

		/// <summary>The highest level whose total_exp the experience reaches (Tm_card_levelup), at most levelMax.</summary>
		private int LevelOf( int exp, int levelMax )
		{
			int level = 1;
			foreach( object[] row in m_data.Rows( "Tm_card_levelup" ) ) {
				int l = Convert.ToInt32( row[0] );
				if( l > level && l <= levelMax && Convert.ToInt32( row[2] ) <= exp ) {
					level = l;
				}
			}
			return level;
		}

		private object[] ReDeathRate( Account.Card card )
		{
			object[] tm = CardTm( card );
			return Array.Find( m_data.Rows( "Tm_reincarnate_levelup" ), r => ( (object[])r )[0].Equals( tm[1] ) && ( (object[])r )[1].Equals( tm[2] ) ) as object[];
		}

		private int EquipLevelMax()
		{
			int max = 1;
			foreach( object[] row in m_data.Rows( "Tm_equip_levelup" ) ) {
				max = Math.Max( max, Convert.ToInt32( row[0] ) );
			}
			return max;
		}

		private object[] UseCardItem( Account a, Account.Item item, int num )
		{
			item.Count -= num;
			if( item.Count <= 0 ) {
				a.Items.Remove( item );
			}
			return CardValue( VALUE_ITEM, item.TemplateId, item.Index, item.Count, item.Count + num );
		}

		private object[] CardTm( Account.Card card )
		{
			return CardRow( "Tm_card", card.TemplateId );
		}

		private object[] CardRow( string table, int id )
		{
			return Array.Find( m_data.Rows( table ), r => Convert.ToInt32( ( (object[])r )[0] ) == id ) as object[];
		}

		private object[] CardRow4( string table, object[] keys )
		{
			return Array.Find( m_data.Rows( table ), r => {
				for( int i = 0; i < keys.Length; i++ ) {
					if( !( (object[])r )[i].Equals( keys[i] ) ) {
						return false;
					}
				}
				return true;
			} ) as object[];
		}

		private static List<Account.Equip> FindEquips( Account a, int[] indexes )
		{
			if( indexes == null ) {
				return null;
			}
			List<Account.Equip> list = new List<Account.Equip>();
			foreach( int index in indexes ) {
				Account.Equip e = a.Equips.Find( q => q.Index == index );
				if( e == null || list.Contains( e ) ) {
					return null;
				}
				list.Add( e );
			}
			return list;
		}

		/// <summary>RocCard with the card's growth: drink rises, re-death, worn equipment.</summary>
		private object[] FullCard( Account a, Account.Card c )
		{
			object[] roc = RocCard( a, c );
			Account.CardGrowth g = a.GrowthOf( c.Index );
			roc[4] = g.ReincarnateCount;
			roc[5] = g.ReincarnatePoint;
			for( int i = 0; i < 6; i++ ) {
				roc[9 + i] = g.Ext[i];
			}
			roc[26] = ( g.Equip != Account.NO_CARD ) ? 1 : 0;
			roc[27] = g.Equip;
			return roc;
		}

		private static object[] RocGear( Account.Equip e )
		{
			return new object[] { ROC_GEAR, e.TemplateId, e.Index, e.LevelMax, e.Level, e.RegisterDate, ( e.Card != Account.NO_CARD ) ? 1 : 0, e.Card,
				e.Favorite ? 1 : 0, e.IsNew ? 1 : 0 };
		}

		private static object[] CardValue( int type, int templateId, int index, int now, int old )
		{
			return new object[] { ROC_CARD_VALUE_INFO, type, templateId, index, now, old };
		}

		/// <summary>A comma-separated list of integers (NetConnectInfo.GetPostData); null when a part is not one.</summary>
		private static int[] IntListField( Dictionary<string, string> form, string name )
		{
			string text = Field( form, name );
			if( text.Length == 0 ) {
				return new int[0];
			}
			string[] parts = text.Split( ',' );
			int[] list = new int[parts.Length];
			for( int i = 0; i < parts.Length; i++ ) {
				if( !int.TryParse( parts[i], out list[i] ) ) {
					return null;
				}
			}
			return list;
		}
	}
}
