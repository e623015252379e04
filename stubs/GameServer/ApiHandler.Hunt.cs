// Stand-in for the game's server: the hunt commands (HUNT_START, HUNTFEVER_EFFECT, HUNT_END,
// FRIEND_PRESENT_HUNT) and the hunt list, from the Tm_hunt* tables and the account's hunt state.
using System;
using System.Collections.Generic;

namespace ZALDENEXServer
{
	public partial class ApiHandler
	{
		private const int ROC_HUNT = 48;
		private const int ROC_HUNT_CARD = 50;
		private const int ROC_HUNT_END = 51;
		private const int ROC_HUNT_START = 57;
		private const int ROC_HUNTFEVER_EFFECT = 59;
		private const int ROC_HUNT_VALUE_INFO = 124;
		private const int ERR_HUNT_MEMCACHE = 4;
		private const int VALUE_HUNT_TICKET = 4;			// GameDefine.EPresent.eHuntTicketN
		private const int COURSE_EVENT_TICKET = 8;			// ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET: an item ticket
		private const int PRESENT_SENDTYPE_FRIEND_HUNT = 21;	// ServerDefine
		private const int TM_CARD_HP_MIN = 7;					// Tm_card hp_min

		private Random m_huntRandom = new Random();

		partial void AddHuntCommands()
		{
			m_jobCommands["hunt_start"] = HuntStart;
			m_jobCommands["huntfever_effect"] = HuntfeverEffect;
			m_jobCommands["hunt_end"] = HuntEnd;
			m_jobCommands["friend_present_hunt"] = FriendPresentHunt;
		}

		/// <summary>RocHuntList: every Tm_hunt row open now (a start/end date of 0 is no limit) that the player's level reaches.</summary>
		private object[] HuntList( Account a, ulong now )
		{
			List<object> hunts = new List<object>();
			foreach( object[] row in m_data.Rows( "Tm_hunt" ) ) {
				if( IsHuntOpen( a, row, now ) ) {
					hunts.Add( RocHunt( a, row ) );
				}
			}
			return new object[] { ROC_HUNT_LIST, hunts.ToArray(), 0, 0, new object[0], new object[0] };
		}

		private bool IsHuntOpen( Account a, object[] row, ulong now )
		{
			ulong start = Convert.ToUInt64( row[6] ), end = Convert.ToUInt64( row[7] );
			return a.Level >= Convert.ToInt32( row[5] ) && start <= now && ( end == 0 || now <= end );
		}

		private object[] HuntRow( int huntTemplateId )
		{
			return Array.Find( m_data.Rows( "Tm_hunt" ), r => Convert.ToInt32( ( (object[])r )[0] ) == huntTemplateId ) as object[];
		}

		private object[] RocHunt( Account a, object[] row )
		{
			int id = Convert.ToInt32( row[0] );
			bool movie = Array.Exists( m_data.Rows( "Tm_hunt_movie_datetime" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id );
			return new object[] { ROC_HUNT, id, a.HuntedCardIds.ToArray(), HuntCardIds( id ).Count, new object[0], new object[0],
				row[6], row[7], new object[0], movie ? 1 : 0, 0, 0, 0, 0, 0, 0, 0, 0, a.FeverEffectShown.Contains( id ) ? 1 : 0, 0, new object[0] };
		}

		/// <summary>The cards a hunt's zombies carry (Tm_hunt_card).</summary>
		private List<int> HuntCardIds( int huntTemplateId )
		{
			List<int> ids = new List<int>();
			foreach( object[] row in m_data.Rows( "Tm_hunt_card" ) ) {
				if( Convert.ToInt32( row[0] ) == huntTemplateId ) {
					ids.Add( Convert.ToInt32( row[1] ) );
				}
			}
			return ids;
		}

		/// <summary>
		/// Uses a ticket (the normal ticket, or the ticket item at item_index for the event course) and draws the hunt's
		/// zombies: zombie_count cards of Tm_hunt_card, and a charity card for a hunt that catches none.
		/// </summary>
		private int HuntStart( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "hunt_template_id" );
			int course = IntField( form, "hunt_type" );
			object[] row = HuntRow( id );
			List<int> cardIds = HuntCardIds( id );
			if( row == null || !IsHuntOpen( a, row, now ) || cardIds.Count == 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			object[] used;
			if( course == COURSE_EVENT_TICKET ) {
				Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
				if( item == null || item.Count <= 0 ) {
					return ERR_PLAYER_BADREQUEST;
				}
				item.Count--;
				used = new object[] { ROC_HUNT_VALUE_INFO, 2, item.TemplateId, item.Index, item.Count, item.Count + 1 };	// EPresent.eItem
			} else {
				if( a.NormalTicket <= 0 ) {
					return ERR_PLAYER_BADREQUEST;
				}
				a.NormalTicket--;
				used = new object[] { ROC_HUNT_VALUE_INFO, VALUE_HUNT_TICKET, 0, 0, a.NormalTicket, a.NormalTicket + 1 };
			}
			Account.HuntRun run = new Account.HuntRun { HuntTemplateId = id, Course = course };
			int count = Convert.ToInt32( row[4] );
			for( int i = 0; i <= count; i++ ) {
				int templateId = cardIds[m_huntRandom.Next( cardIds.Count )];
				Account.HuntCard card = new Account.HuntCard { Index = i + 1, TemplateId = templateId, Personality = m_huntRandom.Next( 3 ), Hp = CardHp( templateId ) };
				if( i < count ) {
					run.Cards.Add( card );
				} else {
					run.Charity = card;
				}
			}
			a.RunningHunt = run;
			List<object> cards = run.Cards.ConvertAll( c => (object)RocHuntCard( c ) );
			objects.Add( used );	// the ticket's new count (the client applies top-level values)
			objects.Add( new object[] { ROC_HUNT_START, a.HuntedCardIds.ToArray(), cardIds.Count, new object[] { used },
				new object[] { RocHuntCard( run.Charity ) }, cards.ToArray(), GimmickCount( row ), 0, 0, 0, new object[0], 0 } );
			return SUCCESS;
		}

		/// <summary>The gimmicks a hunt deals: value2 of its Tm_hunt_gimmick row (none without a gimmick).</summary>
		private int GimmickCount( object[] huntRow )
		{
			int gimmickId = Convert.ToInt32( huntRow[8] );
			object[] gimmick = Array.Find( m_data.Rows( "Tm_hunt_gimmick" ), r => Convert.ToInt32( ( (object[])r )[0] ) == gimmickId ) as object[];
			return ( gimmickId > 0 && gimmick != null ) ? Convert.ToInt32( gimmick[4] ) : 0;
		}

		private int CardHp( int templateId )
		{
			object[] tm = Array.Find( m_data.Rows( "Tm_card" ), r => Convert.ToInt32( ( (object[])r )[0] ) == templateId ) as object[];
			return ( tm != null ) ? Convert.ToInt32( tm[TM_CARD_HP_MIN] ) : 1;
		}

		private static object[] RocHuntCard( Account.HuntCard c )
		{
			return new object[] { ROC_HUNT_CARD, c.TemplateId, c.Index, c.Personality, c.Hp, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
		}

		/// <summary>The fever effect of a hunt has been shown: RocHunt.HuntfeverEffectShowed is 1 from now on.</summary>
		private int HuntfeverEffect( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "hunt_template_id" );
			if( HuntRow( id ) == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( !a.FeverEffectShown.Contains( id ) ) {
				a.FeverEffectShown.Add( id );
			}
			objects.Add( new object[] { ROC_HUNTFEVER_EFFECT, 0 } );
			return SUCCESS;
		}

		/// <summary>
		/// Ends the running hunt: each hunt card index sent (comma-separated) becomes a card of the player. Without a running
		/// hunt (the server lost it) the answer is ERR_HUNT_MEMCACHE; an index the hunt did not deal is a bad request.
		/// </summary>
		private int HuntEnd( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account.HuntRun run = a.RunningHunt;
			if( run == null ) {
				return ERR_HUNT_MEMCACHE;
			}
			List<Account.HuntCard> won = new List<Account.HuntCard>();
			foreach( string text in Field( form, "card_index_list" ).Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) ) {
				int index;
				int.TryParse( text, out index );
				Account.HuntCard card = ( run.Charity.Index == index ) ? run.Charity : run.Cards.Find( c => c.Index == index );
				if( card == null || won.Contains( card ) ) {
					return ERR_PLAYER_BADREQUEST;
				}
				won.Add( card );
			}
			List<object> cards = new List<object>();
			foreach( Account.HuntCard hunted in won ) {
				Account.Card card = NewCard( a, hunted.TemplateId, now );	// with the master's abilities, as a present's card
				card.Personality = hunted.Personality;
				cards.Add( RocCard( a, card ) );
				if( !a.HuntedCardIds.Contains( hunted.TemplateId ) ) {
					a.HuntedCardIds.Add( hunted.TemplateId );
				}
			}
			// A campaign hunt quest counts the zombies killed (one killed_list entry each) and comes back with its state.
			int campaignQuest = IntField( form, "campaign_quest_template_id" );
			object[] campaign = ( campaignQuest != 0 ) ? PlayerCampaign( a, now, false ) : null;
			if( campaign != null ) {
				AddCampaignCount( a, campaignQuest, Field( form, "killed_list" ).Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Length, now );
				objects.Add( RocCampaignQuest( a, campaign, campaignQuest ) );
			}
			run.Cards = won;
			run.GimmickKills = Field( form, "gimmick_list" ).Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Length;
			a.LastHunt = run;
			a.RunningHunt = null;
			a.HuntsEnded++;
			objects.Add( new object[] { ROC_HUNT_END, cards.ToArray(), new object[0], a.HuntedCardIds.ToArray(), HuntCardIds( run.HuntTemplateId ).Count,
				( run.Course == COURSE_EVENT_TICKET ) ? 1 : 0, 0, 0, 0, 0, 0, new object[0], new object[0] } );
			return SUCCESS;
		}

		/// <summary>Shares a card won in the last hunt with another player: a present to them (Value0 hunt, Value1 card, Value2 sender).</summary>
		private int FriendPresentHunt( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			Account target = m_state.FindPlayer( IntField( form, "target_player_id" ) );
			int id = IntField( form, "hunt_template_id" );
			Account.HuntCard card = ( a.LastHunt != null && a.LastHunt.HuntTemplateId == id ) ? a.LastHunt.Cards.Find( c => c.Index == IntField( form, "hunt_card_index" ) ) : null;
			if( target == null || target == a || card == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			a.LastHunt.Cards.Remove( card );
			AddPresent( target, PRESENT_SENDTYPE_FRIEND_HUNT, now, id, card.TemplateId, a.PlayerId );
			return SUCCESS;
		}
	}
}
