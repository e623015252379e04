// Stand-in for the game's server: the API commands. Each reply is built from the account's state and the request, in
// the object layouts the client's Roc* classes parse (slot 0 the class code of ServerClassCode.cs).
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using MsgPack;

namespace ZALDENEXServer
{
	/// <summary>
	/// Answers POST /api/&lt;command&gt; with [result code, server time, player id, [object, ...]].
	/// </summary>
	public partial class ApiHandler
	{
		// Result codes (ServerResultCode.cs).
		public const int SUCCESS = 0;
		public const int FAILURE = 1;
		public const int ERR_MAINTENANCE = 2;
		public const int ERR_APP_VERSIONUP = 3;
		public const int ERR_PLAYER_BADREQUEST = 10;
		public const int ERR_PLAYER_DUPLICATE_NAME = 11;
		public const int ERR_NGWORD = 12;
		public const int ERR_INVITE_INVALID = 13;

		// Class codes (ServerClassCode.cs).
		private const int ROC_CARD = 8;
		private const int ROC_CARD_LIST = 12;
		private const int ROC_DECK = 35;
		private const int ROC_DECK_LIST = 36;
		private const int ROC_EQUIP_LIST = 39;
		private const int ROC_HUNT_LIST = 53;
		private const int ROC_ITEM = 64;
		private const int ROC_ITEM_LIST = 65;
		private const int ROC_LOGIN = 66;
		private const int ROC_PLAYER_ASYNC = 94;
		private const int ROC_SIGNBOARD_IMAGE = 118;
		private const int ROC_PLAYER_STATUS = 100;
		private const int ROC_PLAYER_SYNC = 101;
		private const int ROC_PLAYER_TUTORIAL = 103;
		private const int ROC_PLAYERNAME_RECOMMEND = 104;
		private const int ROC_PRESENT_INFO = 109;
		private const int ROC_QUEST_LIST = 115;

		private const int PRESENT_SENDTYPE_LOGINCAMPAIGN = 24;	// ServerDefine
		private const int BOOT_ROW_ANDROID = 26;				// Tm_version_list_list.android
		private const ulong DAY = 24 * 60 * 60;
		private const ulong PRESENT_KEEP = 30 * DAY;

		private ServerData m_data;
		private ServerState m_state;

		// A job's command: answers from the account of a created player (a) and the request's form.
		private delegate int JobCommand( Dictionary<string, string> form, Account a, List<object> objects, ulong now );
		private Dictionary<string, JobCommand> m_jobCommands = new Dictionary<string, JobCommand>();

		public ApiHandler( ServerData data, ServerState state )
		{
			m_data = data;
			m_state = state;
			AddHomeCommands();
			AddHuntCommands();
			AddColosseumCommands();
			AddMissionCommands();
			AddCampaignCommands();
			AddCardCommands();
			AddSocialCommands();
			AddShopCommands();
			// The other players there are to find (settings "otherPlayers": name, level), once: a saved state holds them.
			foreach( System.Text.Json.JsonElement other in m_data.Settings.GetProperty( "otherPlayers" ).EnumerateArray() ) {
				if( m_state.FindAccount( "other-" + other[0].GetString() ) != null ) {
					continue;
				}
				Account o = m_state.AddAccount( "other-" + other[0].GetString() );
				o.Name = other[0].GetString();
				o.Level = other[1].GetInt32();
				o.MaxFriend = m_data.Setting( "newPlayer", "maxFriend" );
				m_state.AddPlayer( o );
			}
			AddOtherPlayerLeagues();
			AddTradeCommands();
		}

		// Each job's commands, in ApiHandler.<Job>.cs.
		partial void AddHomeCommands();
		partial void AddHuntCommands();
		partial void AddColosseumCommands();
		partial void AddMissionCommands();
		partial void AddCampaignCommands();
		partial void AddCardCommands();
		partial void AddSocialCommands();
		partial void AddShopCommands();
		partial void AddTradeCommands();

		public byte[] Handle( string command, Dictionary<string, string> form )
		{
			ulong now = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			List<object> objects = new List<object>();
			lock( m_state ) {
				Account account = m_state.FindAccount( Field( form, "account_id" ) );
				int code = Run( command, form, ref account, objects, now );
				m_state.Save();
				return new BoxingPacker().Pack( new object[] { code, now, ( account != null ) ? account.PlayerId : 0, objects.ToArray() } );
			}
		}

		private int Run( string command, Dictionary<string, string> form, ref Account a, List<object> objects, ulong now )
		{
			int appVersion;
			if( m_state.IsMaintenance ) {
				return ERR_MAINTENANCE;
			}
			if( !int.TryParse( Field( form, "app_version" ), out appVersion ) || appVersion < Convert.ToInt32( m_data.BootRow()[BOOT_ROW_ANDROID] ) ) {
				return ERR_APP_VERSIONUP;
			}
			if( command == "user_login" ) {
				return UserLogin( form, ref a, objects, now );
			}
			if( command == "player_create" ) {
				return PlayerCreate( form, a, objects, now );
			}
			if( a == null || !a.IsCreated ) {
				return ERR_PLAYER_BADREQUEST;
			}
			HealHp( a, now );
			switch( command ) {
			case "player_get_sync":
				// The tutorial's revision comes with the player's data, so a restart resumes at it.
				objects.Add( PlayerSync( a ) );
				objects.Add( new object[] { ROC_PLAYER_TUTORIAL, a.TutorialCount, ( a.TutorialCount >= m_data.Settings.GetProperty( "tutorialEnd" ).GetInt32() ) ? 1 : 0 } );
				break;
			case "player_get_async":	objects.Add( PlayerAsync( a, now ) );	break;
			case "player_get_status":
				Account target = m_state.FindPlayer( IntField( form, "target_player_id" ) );
				if( target == null ) {
					return ERR_PLAYER_BADREQUEST;
				}
				objects.Add( PlayerStatus( target ) );
				break;
			case "equip_get_list":
				List<object> gear = new List<object>();
				foreach( Account.Equip e in a.Equips ) {
					gear.Add( RocGear( e ) );
				}
				objects.Add( new object[] { ROC_EQUIP_LIST, gear.ToArray() } );
				break;
			case "card_get_list":
				List<object> cards = new List<object>();
				foreach( Account.Card card in a.Cards ) {
					cards.Add( FullCard( a, card ) );
				}
				objects.Add( new object[] { ROC_CARD_LIST, cards.ToArray() } );
				break;
			case "deck_get_list":
				objects.Add( new object[] { ROC_DECK_LIST, new object[] {
					new object[] { ROC_DECK, 0, a.Decks[0] }, new object[] { ROC_DECK, 1, a.Decks[1] } } } );
				break;
			case "item_get_list":		objects.Add( RocItemListOf( a ) );	break;
			case "quest_get_list":		objects.Add( RocQuestListOf( a ) );	break;
			case "hunt_get_list":		objects.Add( HuntList( a, now ) );		break;
			case "loginbonus_gain":		LoginBonusGain( a, objects, now );		break;
			case "logincampaign_gain":	LoginCampaignGain( a, objects, now );	break;
			case "player_increment_tutorial":
				int end = m_data.Settings.GetProperty( "tutorialEnd" ).GetInt32();
				a.TutorialCount = Math.Min( a.TutorialCount + 1, end );
				objects.Add( new object[] { ROC_PLAYER_TUTORIAL, a.TutorialCount, ( a.TutorialCount >= end ) ? 1 : 0 } );
				break;
			default:
				JobCommand job;
				if( m_jobCommands.TryGetValue( command, out job ) ) {
					return job( form, a, objects, now );
				}
				return FAILURE;
			}
			return SUCCESS;
		}

		/// <summary>A new account id is registered with no player (IsCreatePlayer 0).</summary>
		private int UserLogin( Dictionary<string, string> form, ref Account a, List<object> objects, ulong now )
		{
			string accountId = Field( form, "account_id" );
			if( accountId.Length == 0 ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( a == null ) {
				a = m_state.AddAccount( accountId );
			}
			// The caller escapes the token once more (WWW.EscapeURL).
			string token = System.Net.WebUtility.UrlDecode( Field( form, "devicetoken" ) );
			if( token.Length > 0 ) {
				a.DeviceToken = token;
			}
			long today = (long)( now / DAY );
			if( a.LastLoginDay != today ) {
				a.LastLoginDay = today;
				a.LoginDays++;
			}
			objects.Add( RocLogin( a, now ) );
			if( !a.IsCreated ) {
				objects.Add( new object[] { ROC_PLAYERNAME_RECOMMEND, ToBase64( FreeName() ), ToBase64( "" ) } );
			}
			return SUCCESS;
		}

		/// <summary>A name no player has yet, offered to a new account.</summary>
		private string FreeName()
		{
			for( int n = m_state.Players.Count + 1; ; n++ ) {
				string name = "Hunter" + n;
				if( !m_state.Players.Exists( p => p.Name == name ) ) {
					return name;
				}
			}
		}

		/// <summary>Name and invite code are Base64 of UTF-8; the invite code, when given, is a player's search id.</summary>
		private int PlayerCreate( Dictionary<string, string> form, Account a, List<object> objects, ulong now )
		{
			string name = FromBase64( Field( form, "player_name" ) );
			string invite = FromBase64( Field( form, "invite_code" ) );
			if( a == null || a.IsCreated || string.IsNullOrEmpty( name ) || invite == null ) {
				return ERR_PLAYER_BADREQUEST;
			}
			if( HasNgWord( name ) ) {
				return ERR_NGWORD;
			}
			foreach( Account player in m_state.Players ) {
				if( player.Name == name ) {
					objects.Add( new object[] { ROC_PLAYERNAME_RECOMMEND, ToBase64( name ), ToBase64( name ) } );
					return ERR_PLAYER_DUPLICATE_NAME;
				}
			}
			Account inviter = null;
			ulong searchId;
			if( invite.Trim().Length > 0 ) {
				inviter = ulong.TryParse( invite.Trim(), out searchId ) ? m_state.Players.Find( p => p.SearchId == searchId ) : null;
				if( inviter == null ) {
					return ERR_INVITE_INVALID;
				}
			}
			CreatePlayer( a, name, now );
			OfferTrades( a, now );
			a.InvitedBy = ( inviter != null ) ? inviter.PlayerId : 0;
			OtherPlayersGreet( a, now );
			objects.Add( RocLogin( a, now ) );
			return SUCCESS;
		}

		/// <summary>The new player's values from server.json, its cards and decks from its Tm_startup_deck group.</summary>
		private void CreatePlayer( Account a, string name, ulong now )
		{
			m_state.AddPlayer( a );
			a.Name = name;
			a.Icon = m_data.Setting( "newPlayer", "icon" );
			a.Level = m_data.Setting( "newPlayer", "level" );
			a.Gp = m_data.Setting( "newPlayer", "gp" );
			a.Coin = m_data.Setting( "newPlayer", "coin" );
			a.MaxHp = a.Hp = m_data.Setting( "newPlayer", "hp" );
			a.MaxCard = m_data.Setting( "newPlayer", "maxCard" );
			a.MaxFriend = m_data.Setting( "newPlayer", "maxFriend" );
			a.NormalTicket = m_data.Setting( "newPlayer", "normalTicket" );
			a.SpecialTicket = m_data.Setting( "newPlayer", "specialTicket" );
			a.ColosseumTicket = m_data.Setting( "newPlayer", "colosseumTicket" );
			a.CreateDate = a.HpDate = now;
			foreach( System.Text.Json.JsonElement item in m_data.Settings.GetProperty( "newPlayer" ).GetProperty( "items" ).EnumerateArray() ) {
				a.Items.Add( new Account.Item { Index = a.NextIndex++, TemplateId = item[0].GetInt32(), Count = item[1].GetInt32() } );
			}
			int group = m_data.Settings.GetProperty( "startupDeckGroup" ).GetInt32();
			foreach( object[] row in m_data.Rows( "Tm_startup_deck" ) ) {
				if( Convert.ToInt32( row[0] ) != group ) {
					continue;
				}
				Account.Card card = new Account.Card { Index = a.NextIndex++, TemplateId = Convert.ToInt32( row[1] ), Personality = Convert.ToInt32( row[2] ),
					Level = 1, LevelMax = m_data.Setting( "newPlayer", "cardLevelMax" ), Abilities = new int[3], IsNew = true, RegisterDate = now };
				foreach( object[] tm in m_data.Rows( "Tm_card" ) ) {
					if( Convert.ToInt32( tm[0] ) == card.TemplateId ) {
						card.Abilities = new int[] { Convert.ToInt32( tm[20] ), Convert.ToInt32( tm[21] ), Convert.ToInt32( tm[22] ) };	// ability_0..2
					}
				}
				a.Cards.Add( card );
				for( int deck = 0; deck < 2; deck++ ) {
					int position = Convert.ToInt32( row[3 + deck] );
					if( position >= 0 && position < Account.DECK_SIZE ) {
						a.Decks[deck][position] = card.Index;
					}
				}
			}
		}

		/// <summary>The login bonus is due once a day while a Tm_loginbonus row is open.</summary>
		private object[] OpenLoginBonus( Account a, ulong now )
		{
			if( a.LoginBonusDay == (long)( now / DAY ) ) {
				return null;
			}
			return Array.Find( m_data.Rows( "Tm_loginbonus" ), r => Convert.ToUInt64( ( (object[])r )[1] ) <= now && now <= Convert.ToUInt64( ( (object[])r )[2] ) ) as object[];
		}

		/// <summary>Value0 the days logged in, Value1 the login bonus id, Value2 its day (Player.GetLoginChainBonusDay ...).</summary>
		private void LoginBonusGain( Account a, List<object> objects, ulong now )
		{
			object[] bonus = OpenLoginBonus( a, now );
			if( bonus == null ) {
				return;
			}
			a.LoginBonusDay = (long)( now / DAY );
			objects.Add( AddPresent( a, 0, now, a.LoginDays, Convert.ToInt32( bonus[0] ), a.LoginDays ) );
		}

		/// <summary>
		/// Once a day, the next day of the first login campaign (Tm_logincampaign_bonus) that has one: Value0 the campaign,
		/// Value1 the day (TUILoginCampaign).
		/// </summary>
		private void LoginCampaignGain( Account a, List<object> objects, ulong now )
		{
			if( a.LoginCampaignDay == (long)( now / DAY ) ) {
				return;
			}
			a.LoginCampaignDay = (long)( now / DAY );
			foreach( object[] row in m_data.Rows( "Tm_logincampaign_bonus" ) ) {
				int campaign = Convert.ToInt32( row[0] );
				int days;
				a.CampaignDays.TryGetValue( campaign, out days );
				if( Convert.ToInt32( row[1] ) == days + 1 ) {
					a.CampaignDays[campaign] = days + 1;
					objects.Add( AddPresent( a, PRESENT_SENDTYPE_LOGINCAMPAIGN, now, campaign, days + 1, 0 ) );
					return;
				}
			}
		}

		private object[] AddPresent( Account a, int type, ulong now, int value0, int value1, int value2 )
		{
			Account.Present p = new Account.Present { Index = a.NextIndex++, Type = type, RegisterDate = now, Values = new int[] { value0, value1, value2, 0 } };
			a.Presents.Add( p );
			return new object[] { ROC_PRESENT_INFO, p.Index, p.RegisterDate, p.RegisterDate + PRESENT_KEEP, 1, p.Type, 0, "", "", "",
				p.Values[0], p.Values[1], p.Values[2], p.Values[3], new object[0], 0 };
		}

		// ---- reply objects (the slot order of each Roc class's Parse) ----

		/// <summary>RocLogin; its BirthDatetime slot carries the birth type (Player.UpdateFrom(RocLogin)).</summary>
		private object[] RocLogin( Account a, ulong now )
		{
			return new object[] { ROC_LOGIN, a.IsCreated ? 1 : 0, ( a.DeviceToken != null ) ? 1 : 0, a.TutorialCount, a.BirthType, now, 0, 0, 0 };
		}

		private object[] PlayerSync( Account a )
		{
			int end = m_data.Settings.GetProperty( "tutorialEnd" ).GetInt32();
			return new object[] { ROC_PLAYER_SYNC, ToBase64( a.Name ), a.Icon, a.TutorialCount, ( a.TutorialCount >= end ) ? 1 : 0, a.Gp,
				a.Level, a.Exp, 1, 0, a.Hp, a.MaxHp, a.HpDate, a.MaxCard, a.Cards.Count, 0, a.MaxFriend,
				a.NormalTicket, a.SpecialTicket, a.ColosseumTicket, 0, a.Coin, a.Medal, a.Coin, 0 };
		}

		/// <summary>
		/// RocPlayerAsync: unread mails, friend requests, today's cheers and mails sent, whether the player takes part in the
		/// open campaign, the colosseum held (until its season's end), the open campaign, the colosseum joined last, and
		/// Home's sign boards (SignboardUrls).
		/// </summary>
		private object[] PlayerAsync( Account a, ulong now )
		{
			long today = (long)( now / DAY );
			object[] colosseum = OpenColosseum( now );
			object[] campaign = OpenCampaign( now );
			int requests = 0;
			foreach( Account.Friend f in a.Friends.Values ) {
				requests += ( f.State == FRIEND_REQUEST ) ? 1 : 0;
			}
			return new object[] { ROC_PLAYER_ASYNC, a.PlayerId, 0, a.Mails.FindAll( m => m.IsNew ).Count, a.Presents.Count, requests, a.CheerPoint,
				( a.CheerCountDay == today ) ? a.CheerCount : 0, a.PurchaseMonth, ( a.MailSentDay == today ) ? a.MailSentCount : 0, 0,
				TradeCount( a, now, 0 ), TradeCount( a, now, 1 ), TradeCount( a, now, 2 ), 0, ( OpenLoginBonus( a, now ) != null ) ? 1 : 0,
				( campaign != null && a.CampaignId == Convert.ToInt32( campaign[0] ) ) ? 1 : 0, 0UL,
				( colosseum != null && now <= Convert.ToUInt64( colosseum[6] ) ) ? colosseum[0] : 0, ( campaign != null ) ? campaign[0] : 0,
				( a.JoinedLeague >= 0 ) ? a.JoinedColosseum : 0, SignboardUrls().ConvertAll( url => (object)new object[] { ROC_SIGNBOARD_IMAGE,
				Encoding.UTF8.GetBytes( url ) } ).ToArray(), a.ColosseumTicketPurchase, a.Coin, a.Coin, 0 };
		}

		/// <summary>The sign boards of server.json "signboards": banner files (abundle_banner) of the file host.</summary>
		private List<string> SignboardUrls()
		{
			List<string> urls = new List<string>();
			foreach( JsonElement name in m_data.Settings.GetProperty( "signboards" ).EnumerateArray() ) {
				urls.Add( m_data.BootRow()[2] + "asset/abundle_banner/" + m_data.Version( "abundle_banner" ) + "/" + name.GetString() );
			}
			return urls;
		}

		private object[] PlayerStatus( Account a )
		{
			return new object[] { ROC_PLAYER_STATUS, a.PlayerId, ToBase64( a.Name ), a.Icon, 0, "", a.Level, a.Exp, 1, 0, 0,
				0, 0, 0, 0, 0, 0, 0, 0, 0 };
		}

		private object[] RocCard( Account a, Account.Card c )
		{
			int field = a.DeckPosition( 0, c.Index );
			int colosseum = a.DeckPosition( 1, c.Index );
			return new object[] { ROC_CARD, c.TemplateId, c.Index, c.Personality, 0, 0, c.LevelMax, c.Level, c.Exp, 0, 0, 0, 0, 0, 0,
				c.Abilities[0], c.Abilities[1], c.Abilities[2], 0, 0, c.IsNew ? 1 : 0, c.RegisterDate,
				( field >= 0 ) ? 1 : 0, field, ( colosseum >= 0 ) ? 1 : 0, colosseum, 0, 0 };
		}

		// ---- request fields ----

		private static string Field( Dictionary<string, string> form, string name )
		{
			string value;
			return form.TryGetValue( name, out value ) ? value : string.Empty;
		}

		private static int IntField( Dictionary<string, string> form, string name )
		{
			int value;
			return int.TryParse( Field( form, name ), out value ) ? value : 0;
		}

		/// <summary>null when the text is not Base64 of UTF-8.</summary>
		private static string FromBase64( string text )
		{
			try {
				return new UTF8Encoding( false, true ).GetString( Convert.FromBase64String( text ) );
			} catch( FormatException ) {
				return null;
			} catch( ArgumentException ) {
				return null;
			}
		}

		private static string ToBase64( string text )
		{
			return Convert.ToBase64String( Encoding.UTF8.GetBytes( text ) );
		}
	}
}
