// Stand-in for the game's server: the colosseum commands (league entry, battles against the Tm_colosseum_rival rivals,
// ranking), colosseum tickets bought with coins, and the arena medal exchange. A battle is fought here from the two
// decks; its log goes after the last slot of RocColosseumBattle, one row per event.
using System;
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		public const int ERR_COLOSSEUM = 30;			// no open season, no ticket, no such league or rival, battles used up
		public const int ERR_COIN_SHORT = 31;
		public const int ERR_MEDAL_SHORT = 32;
		private const int ROC_COLOSSEUM = 25;
		private const int ROC_COLOSSEUM_BATTLE = 26;
		private const int ROC_COLOSSEUM_LEAGUE = 27;
		private const int ROC_COLOSSEUM_RANKING = 29;
		private const int ROC_COLOSSEUM_RANKING_LIST = 30;
		private const int ROC_COLOSSEUM_RIVAL = 31;
		private const int ROC_COLOSSEUM_RIVAL_CARD = 32;
		private const int ROC_COLOSSEUM_RIVAL_LIST = 33;
		private const int ROC_MEDAL_SHOP = 69;
		private const int ROC_MEDAL_SHOP_LIST = 70;
		private const int SYNC_MEDAL = 22;				// RocPlayerSync.Medal
		private const int ASYNC_TICKET_PURCHASE = 22;	// RocPlayerAsync.ColosseumTicketPurchaseCount
		private const int PRESENT_ITEM = 2;				// GameDefine.EPresent
		private const int PRESENT_COLOSSEUM_TICKET = 6;
		private const int MEDALS_PER_WIN = 1;
		private const int TICKET_HOLD_MAX = 5;			// UIColTicketShop's limits
		private const int TICKET_PURCHASE_MAX = 10;
		private const int RANKING_PAGE = 20;
		// Battle log events (BattleDefine.EBattleEvent) and the turn limit of a battle.
		private const int EVENT_CARD_IN = 0;
		private const int EVENT_ATTACK = 1;
		private const int EVENT_ABILITY = 2;
		private const int EVENT_POISON = 3;
		private const int EVENT_REPEAT = 4;
		private const int EVENT_END = 5;
		private const int TURN_MAX = 200;
		// A card's stats (CocktailDefine.EStatus - 1, as Account.CardGrowth.Ext).
		private const int STAT_HP = 0, STAT_MP = 1, STAT_ATK = 2, STAT_DEF = 3, STAT_SPD = 4, STAT_INT = 5;
		// Tm_ability columns: buf_atk..buf_int (Tm_ability_list), then the stand-in's own: the MP an ability costs and its power.
		private const int ABILITY_BUF = 6, ABILITY_MP = 10, ABILITY_POWER = 11;
		// Ability types (Tm_ability type, as the client's BattleLogInfoAbility reads it) by what they do besides changing
		// stats by their buf_*: hurt (power % of INT), heal (power % of INT), drain (hurt and heal the user as much), poison
		// (power % of INT at each of the poisoned card's turns), strike power times. Type 33 (SpecifyStatus) changes only its
		// first buf_* set, named by the status index of the row after it.
		private static readonly int[] ABILITY_DAMAGE = { 4, 5, 6, 10, 16, 17, 22, 25, 28, 32, 34 };
		private static readonly int[] ABILITY_HEAL = { 7, 31, 37 };
		private static readonly int[] ABILITY_DRAIN = { 8, 9 };
		private static readonly int[] ABILITY_REPEAT = { 24, 38, 39 };
		private const int ABILITY_POISON = 30, ABILITY_SPECIFY_STATUS = 33;
		// The types whose ability falls on the card itself (the others on the rival's card).
		private static readonly int[] ABILITY_ON_SELF = { 0, 3, 7, 27, 31, 33, 37 };

		/// <summary>
		/// A card in battle: its stats at its level (Tm_card min..max over levels 1..30; hp, mp, atk, def, spd, int), the HP
		/// and MP left, the Tm_ability rows of its abilities, and the poison on it.
		/// </summary>
		private class Fighter
		{
			public int TemplateId, Level, Hp, Mp, Poison, PoisonAbility, NextAbility;
			public int[] Stat = new int[6];
			public List<object[]> Abilities = new List<object[]>();
		}

		partial void AddColosseumCommands()
		{
			m_jobCommands["colosseum_get"] = ColosseumGet;
			m_jobCommands["colosseum_join"] = ColosseumJoin;
			m_jobCommands["colosseum_battle"] = ColosseumBattle;
			m_jobCommands["colosseum_ranking"] = ColosseumRanking;
			m_jobCommands["coin_consume"] = CoinConsume;
			m_jobCommands["medal_get_medal_shop_list"] = MedalGetMedalShopList;
			m_jobCommands["medal_consume"] = MedalConsume;
		}

		/// <summary>The other players' league entries (settings "otherPlayerLeagues": name, colosseum, league, points, wins, losses).</summary>
		private void AddOtherPlayerLeagues()
		{
			foreach( System.Text.Json.JsonElement entry in m_data.Settings.GetProperty( "otherPlayerLeagues" ).EnumerateArray() ) {
				Account o = m_state.FindAccount( "other-" + entry[0].GetString() );
				o.Leagues[entry[1].GetInt32() * 1000L + entry[2].GetInt32()] = new Account.League { Point = entry[3].GetInt32(), Win = entry[4].GetInt32(), Lose = entry[5].GetInt32() };
			}
		}

		/// <summary>The colosseum (Tm_colosseum row) whose season started last (it stays, closed, after its end), or null.</summary>
		private object[] OpenColosseum( ulong now )
		{
			return Array.FindLast( m_data.Rows( "Tm_colosseum" ), r => Convert.ToUInt64( ( (object[])r )[1] ) <= now ) as object[];
		}

		/// <summary>ColosseumDefine.EState: 1 first half, 2 half time, 3 second half, 0 closed (between the parts, after the end).</summary>
		private static int SeasonState( object[] c, ulong now )
		{
			for( int s = 0; s < 3; s++ ) {
				if( Convert.ToUInt64( c[1 + s * 2] ) <= now && now <= Convert.ToUInt64( c[2 + s * 2] ) ) {
					return ( s == 0 ) ? 1 : ( s == 1 ) ? 2 : 3;
				}
			}
			return 0;
		}

		private List<object[]> TableRows( string table, int colosseum, int league )
		{
			List<object[]> rows = new List<object[]>();
			foreach( object[] r in m_data.Rows( table ) ) {
				if( Convert.ToInt32( r[0] ) == colosseum && ( league < 0 || Convert.ToInt32( r[1] ) == league ) ) {
					rows.Add( r );
				}
			}
			return rows;
		}

		/// <summary>The players in the league, best first (most points, then fewest losses).</summary>
		private List<Account> Ranking( int colosseum, int league )
		{
			List<Account> list = m_state.Players.FindAll( p => p.FindLeague( colosseum, league ) != null );
			list.Sort( ( x, y ) => {
				Account.League lx = x.FindLeague( colosseum, league ), ly = y.FindLeague( colosseum, league );
				return ( lx.Point != ly.Point ) ? ly.Point.CompareTo( lx.Point ) : lx.Lose.CompareTo( ly.Lose );
			} );
			return list;
		}

		/// <summary>RocColosseum with every league of the open colosseum, and the rivals of the league joined.</summary>
		private void AddColosseum( Account a, object[] c, List<object> objects, ulong now )
		{
			int id = Convert.ToInt32( c[0] );
			List<object> leagues = new List<object>();
			foreach( object[] tm in TableRows( "Tm_colosseum_league", id, -1 ) ) {
				int index = Convert.ToInt32( tm[1] );
				Account.League l = a.FindLeague( id, index );
				List<Account> ranking = Ranking( id, index );
				bool joined = a.JoinedColosseum == id && a.JoinedLeague == index;
				leagues.Add( new object[] { ROC_COLOSSEUM_LEAGUE, id, index, joined ? 1 : 0, ( l != null ) ? l.Point : 0, 0, ranking.IndexOf( a ) + 1,
					( l != null ) ? l.Win : 0, ( l != null ) ? l.Lose : 0, ( l != null ) ? l.Chain : 0, ( joined && l != null ) ? l.Least : 0, 0, 0, 0, 0UL, ranking.Count } );
			}
			objects.Add( new object[] { ROC_COLOSSEUM, id, c[6], leagues.ToArray(), SeasonState( c, now ), c[1], c[2], c[3], c[4], c[5], c[6], a.ColosseumWin, a.ColosseumLose } );
			if( a.JoinedColosseum == id && a.JoinedLeague >= 0 ) {
				objects.Add( RivalList( a, id, a.JoinedLeague ) );
			}
		}

		/// <summary>RocColosseumRivalList: the league's rivals (template players); the session index is the rival index.</summary>
		private object[] RivalList( Account a, int colosseum, int league )
		{
			Account.League l = a.FindLeague( colosseum, league );
			List<object> rivals = new List<object>();
			foreach( object[] r in TableRows( "Tm_colosseum_rival", colosseum, league ) ) {
				int index = Convert.ToInt32( r[2] );
				object[] name = TableRows( "Tm_colosseum_rival_text", colosseum, league ).Find( t => Convert.ToInt32( t[2] ) == index );
				int attack = 0, cards = 0;
				foreach( Fighter f in RivalDeck( colosseum, league, index ) ) {
					attack += f.Stat[STAT_ATK];
					cards++;
				}
				rivals.Add( new object[] { ROC_COLOSSEUM_RIVAL, index, index, ( name != null ) ? name[3] : "", "", r[3], 0, index + 1,
					( cards > 0 ) ? attack / cards : 0, ( l != null && index < l.RivalStates.Count ) ? l.RivalStates[index] : 0, 1, r[4], 0 } );
			}
			return new object[] { ROC_COLOSSEUM_RIVAL_LIST, rivals.ToArray() };
		}

		private int ColosseumGet( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = OpenColosseum( now );
			if( c == null ) {
				return ERR_COLOSSEUM;
			}
			AddColosseum( a, c, objects, now );
			return SUCCESS;
		}

		/// <summary>
		/// Entering a league starts a session against each of its rivals and takes a ticket, unless the player re-enters
		/// the league joined with battles left. The player's level must be in the league's range.
		/// </summary>
		private int ColosseumJoin( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = OpenColosseum( now );
			int id = IntField( form, "colosseum_id" ), index = IntField( form, "league_index" );
			object[] tm = ( c == null || Convert.ToInt32( c[0] ) != id ) ? null : TableRows( "Tm_colosseum_league", id, index ).Find( r => true );
			int state = ( c != null ) ? SeasonState( c, now ) : 0;
			if( tm == null || ( state != 1 && state != 3 )
				|| ( Convert.ToInt32( tm[4] ) > 0 && a.Level < Convert.ToInt32( tm[4] ) ) || ( Convert.ToInt32( tm[5] ) > 0 && a.Level > Convert.ToInt32( tm[5] ) ) ) {
				return ERR_COLOSSEUM;
			}
			Account.League l = a.FindLeague( id, index );
			bool again = a.JoinedColosseum == id && a.JoinedLeague == index && l != null && l.Least > 0;
			if( !again ) {
				if( a.ColosseumTicket <= 0 ) {
					return ERR_COLOSSEUM;
				}
				a.ColosseumTicket--;
				if( l == null ) {
					l = a.Leagues[id * 1000L + index] = new Account.League();
				}
				int rivals = TableRows( "Tm_colosseum_rival", id, index ).Count;
				l.Least = rivals;
				l.RivalStates = new List<int>( new int[rivals] );
			}
			a.JoinedColosseum = id;
			a.JoinedLeague = index;
			AddColosseum( a, c, objects, now );
			objects.Add( Sync( a ) );
			return SUCCESS;
		}

		/// <summary>One battle against a rival of the session: the arena deck against the rival's cards.</summary>
		private int ColosseumBattle( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			object[] c = OpenColosseum( now );
			int id = IntField( form, "colosseum_id" ), index = IntField( form, "league_index" ), rival = IntField( form, "session_index" );
			Account.League l = a.FindLeague( id, index );
			int state = ( c != null ) ? SeasonState( c, now ) : 0;
			object[] rivalRow = ( l == null ) ? null : TableRows( "Tm_colosseum_rival", id, index ).Find( r => Convert.ToInt32( r[2] ) == rival );
			List<Fighter> mine = new List<Fighter>();
			foreach( int card in a.Decks[1] ) {
				Account.Card owned = a.Cards.Find( x => x.Index == card );
				if( owned != null ) {
					mine.Add( OwnFighter( a, owned ) );
				}
			}
			if( ( state != 1 && state != 3 ) || Convert.ToInt32( c[0] ) != id || a.JoinedColosseum != id || a.JoinedLeague != index
				|| rivalRow == null || l.Least <= 0 || l.RivalStates[rival] != 0 || mine.Count == 0 ) {
				return ERR_COLOSSEUM;
			}
			List<Fighter> theirs = RivalDeck( id, index, rival );
			List<object> log = new List<object>();
			bool win = Fight( new List<Fighter>[] { mine, theirs }, log );
			l.Least--;
			l.RivalStates[rival] = win ? 1 : 2;
			if( win ) {
				l.Win++;
				l.Chain++;
				l.Point += Convert.ToInt32( rivalRow[4] );
				a.ColosseumWin++;
				a.Medal += MEDALS_PER_WIN;
			} else {
				l.Lose++;
				l.Chain = 0;
				a.ColosseumLose++;
			}
			List<object> cards = new List<object>();
			foreach( object[] r in TableRows( "Tm_colosseum_rival_card", id, index ) ) {
				if( Convert.ToInt32( r[2] ) == rival ) {
					cards.Add( new object[] { ROC_COLOSSEUM_RIVAL_CARD, r[4], r[5], r[6], 0, 0, 0, 0, 0, 0, r[7], r[8], r[9], 0, 0 } );
				}
			}
			objects.Add( new object[] { ROC_COLOSSEUM_BATTLE, l.Win, l.Lose, l.Chain, l.Least, 0, 0, 0, 0UL, win ? 1 : 2, cards.ToArray(),
				new object[0], new object[0], a.ColosseumWin, a.ColosseumLose, log.ToArray() } );
			objects.Add( RivalList( a, id, index ) );
			objects.Add( Sync( a ) );
			return SUCCESS;
		}

		private List<Fighter> RivalDeck( int colosseum, int league, int rival )
		{
			List<object[]> rows = TableRows( "Tm_colosseum_rival_card", colosseum, league ).FindAll( r => Convert.ToInt32( r[2] ) == rival );
			rows.Sort( ( x, y ) => Convert.ToInt32( x[3] ).CompareTo( Convert.ToInt32( y[3] ) ) );
			return rows.ConvertAll( r => MakeFighter( Convert.ToInt32( r[4] ), Convert.ToInt32( r[6] ),
				new int[] { Convert.ToInt32( r[7] ), Convert.ToInt32( r[8] ), Convert.ToInt32( r[9] ) } ) );
		}

		/// <summary>A card at its level (its stats from min to max over its rarity's level_max_before, as CardInfo) with its abilities (by default its Tm_card ability_0..2).</summary>
		private Fighter MakeFighter( int templateId, int level, int[] abilities = null )
		{
			object[] tm = Array.Find( m_data.Rows( "Tm_card" ), r => Convert.ToInt32( ( (object[])r )[0] ) == templateId ) as object[];
			object[] rarity = ( tm == null ) ? null : CardRow( "Tm_card_rarity", Convert.ToInt32( tm[1] ) );
			int levelMax = ( rarity == null ) ? 1 : Convert.ToInt32( rarity[1] );
			Func<int, int> stat = col => ( tm == null ) ? 1 : ( levelMax <= 1 ) ? Convert.ToInt32( tm[col + 1] )
				: Convert.ToInt32( tm[col] ) + ( Convert.ToInt32( tm[col + 1] ) - Convert.ToInt32( tm[col] ) ) * ( level - 1 ) / ( levelMax - 1 );
			Fighter f = new Fighter { TemplateId = templateId, Level = level };
			for( int i = 0; i < f.Stat.Length; i++ ) {
				f.Stat[i] = stat( 7 + i * 2 );
			}
			foreach( int id in abilities ?? ( ( tm == null ) ? new int[0] : new int[] { Convert.ToInt32( tm[20] ), Convert.ToInt32( tm[21] ), Convert.ToInt32( tm[22] ) } ) ) {
				object[] ability = CardRow( "Tm_ability", id );
				if( ability != null ) {
					f.Abilities.Add( ability );
				}
			}
			f.Hp = f.Stat[STAT_HP];
			f.Mp = f.Stat[STAT_MP];
			return f;
		}

		/// <summary>
		/// One of the player's cards: its personality's stat ratios (Tm_card_personality), its abilities, its drinks and its worn gear (each Tm_equip effect, Tm_equip_effect, raises
		/// the stat of its type, CocktailDefine.EStatus, by effect_0_init + effect_0_diff per gear level above 1).
		/// </summary>
		private Fighter OwnFighter( Account a, Account.Card card )
		{
			Fighter f = MakeFighter( card.TemplateId, card.Level, card.Abilities );
			object[] ratio = CardRow( "Tm_card_personality", card.Personality );
			for( int i = 0; ratio != null && i < f.Stat.Length; i++ ) {
				f.Stat[i] = (int)( f.Stat[i] * Convert.ToInt32( ratio[1 + i] ) * 0.01 );
			}
			Account.CardGrowth g;
			if( a.Growth.TryGetValue( card.Index, out g ) ) {
				Account.Equip gear = a.Equips.Find( e => e.Index == g.Equip );
				object[] tm = ( gear != null ) ? CardRow( "Tm_equip", gear.TemplateId ) : null;
				for( int i = 0; i < f.Stat.Length; i++ ) {
					f.Stat[i] += g.Ext[i];
					for( int col = 3; tm != null && col <= 8; col++ ) {
						object[] effect = CardRow( "Tm_equip_effect", Convert.ToInt32( tm[col] ) );
						if( effect != null && Convert.ToInt32( effect[2] ) == i + 1 ) {
							f.Stat[i] += Convert.ToInt32( effect[4] ) + Convert.ToInt32( effect[5] ) * ( gear.Level - 1 );
						}
					}
				}
			}
			f.Hp = f.Stat[STAT_HP];
			f.Mp = f.Stat[STAT_MP];
			return f;
		}

		/// <summary>
		/// Each side's first card enters; each turn the faster card (the player's on a tie) acts first. A fallen card is
		/// followed by the next. The side with cards left wins; at the turn limit, the side with more hit points left (the
		/// rival on a tie). Log rows: [event, side, card index, ability template id, status index, attack count, value (the
		/// damage or the HP healed), the HP left of the card it fell on].
		/// </summary>
		private static bool Fight( List<Fighter>[] sides, List<object> log )
		{
			int[] at = new int[2];
			for( int side = 0; side < 2; side++ ) {
				log.Add( new object[] { EVENT_CARD_IN, side, 0, 0, -1, 0, 0, ( sides[side].Count > 0 ) ? sides[side][0].Hp : 0 } );
			}
			for( int turn = 0; turn < TURN_MAX && at[0] < sides[0].Count && at[1] < sides[1].Count; turn++ ) {
				int first = ( sides[1][at[1]].Stat[STAT_SPD] > sides[0][at[0]].Stat[STAT_SPD] ) ? 1 : 0;
				for( int k = 0; k < 2 && at[0] < sides[0].Count && at[1] < sides[1].Count; k++ ) {
					Act( sides, at, ( k == 0 ) ? first : 1 - first, log );
				}
			}
			log.Add( new object[] { EVENT_END, 0, 0, 0, -1, 0, 0, 0 } );
			if( at[0] < sides[0].Count && at[1] < sides[1].Count ) {
				return HpLeft( sides[0], at[0] ) > HpLeft( sides[1], at[1] );
			}
			return at[0] < sides[0].Count;
		}

		/// <summary>
		/// A card's turn: a poisoned card first loses its poison's HP; then it uses its next ability (in slot order) that
		/// it has the MP for, and strikes for attack less half the defence (at least 1), a repeat ability's power times.
		/// </summary>
		private static void Act( List<Fighter>[] sides, int[] at, int side, List<object> log )
		{
			int other = 1 - side;
			Fighter me = sides[side][at[side]], foe = sides[other][at[other]];
			if( me.Poison > 0 ) {
				me.Hp -= me.Poison;
				log.Add( new object[] { EVENT_POISON, side, at[side], me.PoisonAbility, -1, 0, me.Poison, Math.Max( 0, me.Hp ) } );
				if( Fallen( sides, at, side, log ) ) {
					return;
				}
			}
			object[] ability = null;
			for( int i = 0; i < me.Abilities.Count && ability == null; i++ ) {
				ability = me.Abilities[( me.NextAbility + i ) % me.Abilities.Count];
				if( Convert.ToInt32( ability[ABILITY_MP] ) > me.Mp ) {
					ability = null;
				} else {
					me.NextAbility = ( me.NextAbility + i + 1 ) % me.Abilities.Count;
				}
			}
			int id = 0, status = -1, hits = 1;
			if( ability != null ) {
				int type = Convert.ToInt32( ability[1] ), power = Convert.ToInt32( ability[ABILITY_POWER] ), magic = Math.Max( 1, me.Stat[STAT_INT] * power / 100 ), value = 0;
				Fighter target = ( Array.IndexOf( ABILITY_ON_SELF, type ) >= 0 ) ? me : foe;
				id = Convert.ToInt32( ability[0] );
				me.Mp -= Convert.ToInt32( ability[ABILITY_MP] );
				for( int s = 0; s < 4; s++ ) {
					int buf = Convert.ToInt32( ability[ABILITY_BUF + s] );
					if( buf != 0 && ( type != ABILITY_SPECIFY_STATUS || status < 0 ) ) {
						target.Stat[STAT_ATK + s] = Math.Max( 0, target.Stat[STAT_ATK + s] + buf );
						status = ( type == ABILITY_SPECIFY_STATUS ) ? s : -1;
					}
				}
				if( Array.IndexOf( ABILITY_DAMAGE, type ) >= 0 || Array.IndexOf( ABILITY_DRAIN, type ) >= 0 ) {
					target.Hp -= value = magic;
					if( Array.IndexOf( ABILITY_DRAIN, type ) >= 0 ) {
						me.Hp = Math.Min( me.Stat[STAT_HP], me.Hp + magic );
					}
				} else if( Array.IndexOf( ABILITY_HEAL, type ) >= 0 ) {
					value = Math.Min( magic, target.Stat[STAT_HP] - target.Hp );
					target.Hp += value;
				} else if( type == ABILITY_POISON ) {
					value = target.Poison = magic;
					target.PoisonAbility = id;
				} else if( Array.IndexOf( ABILITY_REPEAT, type ) >= 0 ) {
					hits = Math.Max( 1, power );
				}
				log.Add( new object[] { EVENT_ABILITY, side, at[side], id, -1, 0, value, Math.Max( 0, target.Hp ) } );
				if( Fallen( sides, at, other, log ) ) {
					return;
				}
			}
			int damage = Math.Max( 1, me.Stat[STAT_ATK] - foe.Stat[STAT_DEF] / 2 ) * hits;
			foe.Hp -= damage;
			log.Add( new object[] { ( hits > 1 ) ? EVENT_REPEAT : EVENT_ATTACK, side, at[side], ( hits > 1 ) ? id : 0, status, hits, damage, Math.Max( 0, foe.Hp ) } );
			Fallen( sides, at, other, log );
		}

		/// <summary>When the side's card has no HP left the next one enters (true: it fell).</summary>
		private static bool Fallen( List<Fighter>[] sides, int[] at, int side, List<object> log )
		{
			if( sides[side][at[side]].Hp > 0 ) {
				return false;
			}
			if( ++at[side] < sides[side].Count ) {
				log.Add( new object[] { EVENT_CARD_IN, side, at[side], 0, -1, 0, 0, sides[side][at[side]].Hp } );
			}
			return true;
		}

		private static int HpLeft( List<Fighter> side, int from )
		{
			int hp = 0;
			for( int i = from; i < side.Count; i++ ) {
				hp += Math.Max( 0, side[i].Hp );
			}
			return hp;
		}

		/// <summary>A page of the league's ranking (page_index from 0) and the player's place (0 when not in it).</summary>
		private int ColosseumRanking( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "colosseum_id" ), index = IntField( form, "league_index" ), page = IntField( form, "page_index" );
			List<Account> ranking = Ranking( id, index );
			List<object> rows = new List<object>();
			for( int i = page * RANKING_PAGE; i < ranking.Count && i < ( page + 1 ) * RANKING_PAGE; i++ ) {
				rows.Add( new object[] { ROC_COLOSSEUM_RANKING, i + 1, ranking[i].FindLeague( id, index ).Point, ranking[i].PlayerId, ranking[i].Name, ranking[i].Icon, 0, 0, "" } );
			}
			objects.Add( new object[] { ROC_COLOSSEUM_RANKING_LIST, index, page, Math.Max( 1, ( ranking.Count + RANKING_PAGE - 1 ) / RANKING_PAGE ), ranking.IndexOf( a ) + 1, rows.ToArray() } );
			return SUCCESS;
		}

		/// <summary>
		/// Buys one Tm_coin_shop_list row with coins: colosseum tickets (held up to 5, 10 bought at most) or items (the
		/// gain template id and value). Answers the player's values (RocPlayerSync, RocPlayerAsync) and items.
		/// </summary>
		private int CoinConsume( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "item_template_id" );
			object[] row = Array.Find( m_data.Rows( "Tm_coin_shop_list" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id ) as object[];
			if( row == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int type = Convert.ToInt32( row[1] ), value = Convert.ToInt32( row[3] ), price = Convert.ToInt32( row[4] ), bought = a.ColosseumTicketPurchase;
			if( a.Coin < price ) {
				return ERR_COIN_SHORT;
			}
			if( type == PRESENT_COLOSSEUM_TICKET ) {
				if( a.ColosseumTicket + value > TICKET_HOLD_MAX || a.ColosseumTicketPurchase + value > TICKET_PURCHASE_MAX ) {
					return ERR_PLAYER_BADREQUEST;
				}
				a.ColosseumTicket += value;
				a.ColosseumTicketPurchase += value;
			} else if( type == PRESENT_ITEM ) {
				GainItem( a, Convert.ToInt32( row[2] ), value );
			} else {
				return ERR_PLAYER_BADREQUEST;
			}
			a.Coin -= price;
			objects.Add( Sync( a ) );
			object[] async = PlayerAsync( a, now );
			async[ASYNC_TICKET_PURCHASE] = bought;	// the shop adds what it bought itself (UIColTicketShop.BuyItem)
			objects.Add( async );
			objects.Add( RocItemListOf( a ) );
			return SUCCESS;
		}

		private void GainItem( Account a, int templateId, int count )
		{
			Account.Item item = a.Items.Find( i => i.TemplateId == templateId );
			if( item == null ) {
				a.Items.Add( item = new Account.Item { Index = a.NextIndex++, TemplateId = templateId } );
			}
			item.Count += count;
		}

		/// <summary>RocPlayerSync with the player's medals.</summary>
		private object[] Sync( Account a )
		{
			object[] sync = PlayerSync( a );
			sync[SYNC_MEDAL] = a.Medal;
			return sync;
		}

		/// <summary>What the player has exchanged so far (RocMedalShop per row) and the medals held.</summary>
		private int MedalGetMedalShopList( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			List<object> list = new List<object>();
			foreach( KeyValuePair<int, int> done in a.MedalShop ) {
				list.Add( new object[] { ROC_MEDAL_SHOP, done.Key, done.Value, a.CreateDate, now } );
			}
			objects.Add( new object[] { ROC_MEDAL_SHOP_LIST, list.ToArray() } );
			objects.Add( Sync( a ) );
			return SUCCESS;
		}

		/// <summary>
		/// Exchanges medals for one Tm_medal_shop_list row (item_template_id): open now, under its count limit (0 none),
		/// enough medals. Gives items or colosseum tickets; answers the shop list, the player and the items.
		/// </summary>
		private int MedalConsume( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "item_template_id" );
			object[] row = Array.Find( m_data.Rows( "Tm_medal_shop_list" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id ) as object[];
			int done;
			a.MedalShop.TryGetValue( id, out done );
			if( row == null || Convert.ToUInt64( row[6] ) > now || now > Convert.ToUInt64( row[7] ) || ( Convert.ToInt32( row[5] ) > 0 && done >= Convert.ToInt32( row[5] ) ) ) {
				return ERR_PLAYER_BADREQUEST;
			}
			int type = Convert.ToInt32( row[1] ), value = Convert.ToInt32( row[3] ), medal = Convert.ToInt32( row[4] );
			if( a.Medal < medal ) {
				return ERR_MEDAL_SHORT;
			}
			if( type == PRESENT_COLOSSEUM_TICKET ) {
				a.ColosseumTicket += value;
			} else if( type == PRESENT_ITEM ) {
				GainItem( a, Convert.ToInt32( row[2] ), value );
			} else {
				return ERR_PLAYER_BADREQUEST;
			}
			a.Medal -= medal;
			a.MedalShop[id] = done + 1;
			MedalGetMedalShopList( form, a, objects, now );
			objects.Add( RocItemListOf( a ) );
			return SUCCESS;
		}
	}
}
