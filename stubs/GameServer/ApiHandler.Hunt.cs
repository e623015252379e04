// Stand-in for the game's server: the hunt commands (HUNT_START, HUNTFEVER_EFFECT, HUNT_END,
// FRIEND_PRESENT_HUNT) and the hunt list, from the Tm_hunt* tables and the account's hunt state. A hunt's fever gauge
// (Tm_huntfever_gauge) fills at each HUNT_END in the period huntFever start-end (settings huntFever: pointBase a hunt, pointCard a card won); full, a
// fever runs for huntFever minutes, in which HUNT_START deals a card of the hunt's top rarity among the first three.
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
		private const int ROC_HUNTFEVER_START = 60;
		private const int ROC_HUNT_VALUE_INFO = 124;
		private const int ERR_HUNT_MEMCACHE = 4;
		private const int VALUE_HUNT_TICKET = 4;			// GameDefine.EPresent.eHuntTicketN
		private const int COURSE_EVENT_TICKET = 8;			// ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET
		private const int ROC_HUNT_PLAY_LIMIT = 55;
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

		/// <summary>RocHuntList: every Tm_hunt row open now (a start/end date of 0 is no limit); the client checks its unlock level
		/// (HuntStageInfo.IsUnlock), HUNT_START refuses it below that level.</summary>
		private object[] HuntList( Account a, ulong now )
		{
			List<object> hunts = new List<object>();
			foreach( object[] row in m_data.Rows( "Tm_hunt" ) ) {
				if( IsHuntOpen( row, now ) ) {
					hunts.Add( RocHunt( a, row, now ) );
				}
			}
			return new object[] { ROC_HUNT_LIST, hunts.ToArray(), 0, 0, new object[0], new object[0] };
		}

		private bool IsHuntOpen( object[] row, ulong now )
		{
			ulong start = Convert.ToUInt64( row[6] ), end = Convert.ToUInt64( row[7] );
			return start <= now && ( end == 0 || now <= end );
		}

		private object[] HuntRow( int huntTemplateId )
		{
			return Array.Find( m_data.Rows( "Tm_hunt" ), r => Convert.ToInt32( ( (object[])r )[0] ) == huntTemplateId ) as object[];
		}

		private object[] RocHunt( Account a, object[] row, ulong now )
		{
			int id = Convert.ToInt32( row[0] );
			bool movie = Array.Exists( m_data.Rows( "Tm_hunt_movie_datetime" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id );
			int gauge = FeverGauge( a, id, now );
			// The fever's period while one runs, else the gauge's (settings huntFever start, end).
			ulong end = a.FeverEnd.ContainsKey( id ) ? a.FeverEnd[id] : (ulong)m_data.Setting( "huntFever", "end" );
			ulong start = a.FeverEnd.ContainsKey( id ) ? end - (ulong)m_data.Setting( "huntFever", "minutes" ) * 60 : (ulong)m_data.Setting( "huntFever", "start" );
			return new object[] { ROC_HUNT, id, a.HuntedCardIds.ToArray(), HuntCardIds( id ).Count, new object[0], new object[0],
				row[6], row[7], new object[0], movie ? 1 : 0, 0, 0, 0, 0, 0, 0, start, end, a.FeverEffectShown.Contains( id ) ? 1 : 0, gauge, PlayLimits( a, id ) };
		}

		/// <summary>RocHuntPlayLimit of each course index of the hunt (0 normal, then its Tm_hunt_ticket courses): the plays, no maximum.</summary>
		private object[] PlayLimits( Account a, int id )
		{
			int courses = 1;
			foreach( object[] t in m_data.Rows( "Tm_hunt_ticket" ) ) {
				if( Convert.ToInt32( t[0] ) == id ) {
					courses = Math.Max( courses, Convert.ToInt32( t[1] ) + 1 );
				}
			}
			object[] limits = new object[courses];
			for( int i = 0; i < courses; i++ ) {
				limits[i] = new object[] { ROC_HUNT_PLAY_LIMIT, a.CoursePlays.ContainsKey( id * 100 + i ) ? a.CoursePlays[id * 100 + i] : 0, 0 };
			}
			return limits;
		}

		/// <summary>The hunt's Tm_hunt_ticket row of a course (its use_type), null if the hunt has no such course.</summary>
		private object[] HuntTicket( int id, int course )
		{
			return Array.Find( m_data.Rows( "Tm_hunt_ticket" ), r => Convert.ToInt32( ( (object[])r )[0] ) == id && Convert.ToInt32( ( (object[])r )[3] ) == course ) as object[];
		}

		/// <summary>A hunt's fever gauge: back to 0 once its fever has ended.</summary>
		private int FeverGauge( Account a, int id, ulong now )
		{
			if( a.FeverEnd.ContainsKey( id ) && a.FeverEnd[id] < now ) {
				a.FeverEnd.Remove( id );
				a.FeverGauge.Remove( id );
			}
			return a.FeverGauge.ContainsKey( id ) ? a.FeverGauge[id] : 0;
		}

		/// <summary>
		/// Fills the gauge of the hunt that ended (none while its fever runs, nor outside huntFever start-end): pointBase and pointCard for each card won, up to
		/// the full gauge (the top level's row), where a fever starts. RocHuntEnd's fever slots: status (1 filled, 2 a fever
		/// started), the gauge before and after, the points, and the fever started.
		/// </summary>
		private object[] FillFeverGauge( Account a, int id, int cardsWon, ulong now )
		{
			int before = FeverGauge( a, id, now );
			if( a.FeverEnd.ContainsKey( id ) || now < (ulong)m_data.Setting( "huntFever", "start" ) || now > (ulong)m_data.Setting( "huntFever", "end" ) ) {
				return new object[] { 0, before, before, 0, new object[0], new object[0] };
			}
			int full = 0, level = -1;
			foreach( object[] row in m_data.Rows( "Tm_huntfever_gauge" ) ) {
				if( Convert.ToInt32( row[1] ) > level ) {
					level = Convert.ToInt32( row[1] );
					full = Convert.ToInt32( row[0] );
				}
			}
			object[] cardPoints = new object[cardsWon];
			for( int i = 0; i < cardsWon; i++ ) {
				cardPoints[i] = m_data.Setting( "huntFever", "pointCard" );
			}
			int after = Math.Min( before + m_data.Setting( "huntFever", "pointBase" ) + cardsWon * m_data.Setting( "huntFever", "pointCard" ), full );
			a.FeverGauge[id] = after;
			if( after < full ) {
				return new object[] { 1, before, after, m_data.Setting( "huntFever", "pointBase" ), cardPoints, new object[0] };
			}
			a.FeverEnd[id] = now + (ulong)m_data.Setting( "huntFever", "minutes" ) * 60;
			a.FeverEffectShown.Remove( id );
			return new object[] { 2, before, after, m_data.Setting( "huntFever", "pointBase" ), cardPoints,
				new object[] { new object[] { ROC_HUNTFEVER_START, id, now, a.FeverEnd[id] } } };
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
		/// Uses a ticket (the normal ticket, or for a course of Tm_hunt_ticket its count of the ticket item at item_index) and draws the hunt's
		/// zombies: zombie_count cards of Tm_hunt_card, and a charity card for a hunt that catches none.
		/// </summary>
		private int HuntStart( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "hunt_template_id" );
			int course = IntField( form, "hunt_type" );
			object[] row = HuntRow( id );
			List<int> cardIds = HuntCardIds( id );
			if( row == null || !IsHuntOpen( row, now ) || a.Level < Convert.ToInt32( row[5] ) || cardIds.Count == 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			object[] used;
			object[] ticket = HuntTicket( id, course );
			if( course != 0 ) {
				Account.Item item = a.Items.Find( i => i.Index == IntField( form, "item_index" ) );
				if( ticket == null || item == null || item.TemplateId != Convert.ToInt32( ticket[4] ) || item.Count < Convert.ToInt32( ticket[5] ) ) {
					return ERR_PLAYER_BADREQUEST;
				}
				item.Count -= Convert.ToInt32( ticket[5] );
				used = new object[] { ROC_HUNT_VALUE_INFO, 2, item.TemplateId, item.Index, item.Count, item.Count + Convert.ToInt32( ticket[5] ) };	// EPresent.eItem
			} else {
				if( a.NormalTicket <= 0 ) {
					return ERR_PLAYER_BADREQUEST;
				}
				a.NormalTicket--;
				used = new object[] { ROC_HUNT_VALUE_INFO, VALUE_HUNT_TICKET, 0, 0, a.NormalTicket, a.NormalTicket + 1 };
			}
			Account.HuntRun run = new Account.HuntRun { HuntTemplateId = id, Course = course };
			int played = id * 100 + ( ( ticket != null ) ? Convert.ToInt32( ticket[1] ) : 0 );
			a.CoursePlays[played] = ( a.CoursePlays.ContainsKey( played ) ? a.CoursePlays[played] : 0 ) + 1;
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
			// In a fever a card of the hunt's top rarity comes among the first three: HuntfeverTargetCardCount is its place.
			int target = 0;
			FeverGauge( a, id, now );
			if( a.FeverEnd.ContainsKey( id ) && run.Cards.Count > 0 ) {
				int top = 0;
				foreach( int c in cardIds ) {
					top = Math.Max( top, CardRarity( c ) );
				}
				List<int> rares = cardIds.FindAll( c => CardRarity( c ) == top );
				target = m_huntRandom.Next( Math.Min( 3, run.Cards.Count ) ) + 1;
				run.Cards[target - 1].TemplateId = rares[m_huntRandom.Next( rares.Count )];
				run.Cards[target - 1].Hp = CardHp( run.Cards[target - 1].TemplateId );
			}
			List<object> cards = run.Cards.ConvertAll( c => (object)RocHuntCard( c ) );
			objects.Add( used );	// the ticket's new count (the client applies top-level values)
			objects.Add( new object[] { ROC_HUNT_START, a.HuntedCardIds.ToArray(), cardIds.Count, new object[] { used },
				new object[] { RocHuntCard( run.Charity ) }, cards.ToArray(), GimmickCount( row ), 0, 0, 0, new object[0], target } );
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

		private int CardRarity( int templateId )
		{
			object[] tm = Array.Find( m_data.Rows( "Tm_card" ), r => Convert.ToInt32( ( (object[])r )[0] ) == templateId ) as object[];
			return ( tm != null ) ? Convert.ToInt32( tm[1] ) : 0;
		}

		private static object[] RocHuntCard( Account.HuntCard c )
		{
			return new object[] { ROC_HUNT_CARD, c.TemplateId, c.Index, c.Personality, c.Hp, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
		}

		/// <summary>The fever effect of a hunt has been shown: RocHunt.HuntfeverEffectShowed is 1 from now on.</summary>
		private int HuntfeverEffect( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			int id = IntField( form, "hunt_template_id" );
			object[] row = HuntRow( id );
			if( row == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( !a.FeverEffectShown.Contains( id ) ) {
				a.FeverEffectShown.Add( id );
			}
			objects.Add( new object[] { ROC_HUNTFEVER_EFFECT, 0 } );
			objects.Add( RocHunt( a, row, now ) );	// the stage's fever, now shown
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
			object[] fever = FillFeverGauge( a, run.HuntTemplateId, won.Count, now );
			objects.Add( new object[] { ROC_HUNT_END, cards.ToArray(), new object[0], a.HuntedCardIds.ToArray(), HuntCardIds( run.HuntTemplateId ).Count,
				( run.Course == COURSE_EVENT_TICKET ) ? 1 : 0, 0, fever[0], fever[1], fever[2], fever[3], fever[4], fever[5] } );
			objects.Add( RocHunt( a, HuntRow( run.HuntTemplateId ), now ) );	// the stage's new gauge and fever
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
