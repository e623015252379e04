/*
 * Drives the colosseum through its screens against the GameServer that GameTestBase starts, and
 * checks both what the screens show and what the server account Me records. Tests write
 * server-side values directly (tutorial count, tickets, coins, medals, the Tm_colosseum season
 * row). They then sync the player or enter the colosseum so the client reads those values. Veteran
 * and ToColosseum are the usual start, and Join adds entering league 0. xUnit builds a new
 * instance for each test, so each one boots afresh through the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleDefine;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The colosseum: leagues, entry checks, rivals, the card battle, ranking, tickets and the medal exchange.
	public class ColosseumTests : GameTestBase
	{
		// A player past the tutorial, logged in again so the client knows it.
		bool Veteran( int tickets = 5 )
		{
			// The values below are written on the server account after registration, so the sync
			// request that follows is what carries them to the client.
			if( !NewPlayer() ) return false;
			Me.TutorialCount = 12;
			Me.ColosseumTicket = tickets;
			bool done = false;
			// A failed sync leaves done false, so Until runs its full 3000 frames and the helper
			// returns false.
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			return Until( () => done ) && TutorialMng.Inst.IsEnd;
		}

		bool ToColosseum()
		{
			// The footer takes taps once its opening animation has ended.
			for( int i = 0; i < 100 && AppMng.Inst.NowScene != Define.EScene.eColosseum; i++ ) {
				// The button is tapped only when found, and Tap waits up to 300 frames for it to
				// take the tap, throwing if it never does.
				if( GameObject.Find( "Button_colosseum" ) != null ) Tap( "Button_colosseum" );
				Frames( 10 );
			}
			return Until( () => GameObject.Find( "League0000/Button_Nyujo" ) != null );
		}

		// Moves the season (the server stand-in's Tm_colosseum row) around now: the first half, half time and second
		// half begin and end this many days from now.
		void Season( params int[] days )
		{
			object[] row = (object[])Server.Data.Rows( "Tm_colosseum" )[0];
			// Columns 1 to 6 take the six times in order; Season(-3, -1, -1, 1, 1, 3) runs the
			// first half from three days ago to yesterday and half time from yesterday to
			// tomorrow, so now falls in half time; fewer than six values throws
			// IndexOutOfRangeException.
			for( int i = 0; i < 6; i++ ) row[1 + i] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + days[i] * 86400L;
		}

		static bool Locked( string league )
		{
			// Locked only when both hold: the entry button's collider is off and the closed sprite
			// shows; a missing object throws NullReferenceException.
			return !GameObject.Find( league + "/Button_Nyujo" ).GetComponent<Collider>().enabled
				&& GameObject.Find( league + "/coliseum_List_Close" ).GetComponent<UISprite>().enabled;
		}

		[Fact]
		public void AtHalfTimeTheLeaguesAreLocked()
		{
			Assert.True( Veteran() );
			// The dates move before entering, so the state read on entry is half time.
			Season( -3, -1, -1, 1, 1, 3 );
			Assert.True( ToColosseum() );
			// ReadEvent taps through the talk that opens on entry and returns its first line.
			Assert.Equal( "COLISEUM_EVENT_00", ReadEvent() );
			Assert.Equal( ColosseumDefine.EState.eHalfTime, GameMng.Inst.ColosseumMng.State );
			Assert.True( Locked( "League0000" ) && Locked( "League0001" ) );
		}

		[Fact]
		public void AfterTheSeasonEndsTheColosseumIsClosed()
		{
			Assert.True( Veteran() );
			// Every boundary lies in the past: the second half ended yesterday.
			Season( -7, -5, -5, -3, -3, -1 );
			Assert.True( ToColosseum() );
			Assert.Equal( "COLISEUM_EVENT_01", ReadEvent() );
			Assert.True( Locked( "League0000" ) );
		}

		[Fact]
		public void ABattleAfterTheFirstHalfEndedIsRefusedAndTheLeaguesLock()
		{
			Join();
			Tap( "r_00000/Button_Battle" );
			Assert.True( Until( () => GameObject.Find( "Button_Next" ) != null ) );
			// The first battle was granted while the first half ran; only afterwards does the
			// season move to half time, so the refusal concerns the second battle request.
			Season( -3, -1, -1, 1, 1, 3 );
			Tap( "Button_Next" );
			Assert.True( Until( () => GameObject.Find( "r_00000/Tex_Result" ) != null ) );
			Tap( "r_00001/Button_Battle" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( "SYSTEMPOP_COLISEUM_SYSTEM_01", GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ).GetComponent<UILabel>().text );
			// The refused rival's state on the server stays 0.
			Assert.Equal( 0, Me.FindLeague( 1, 0 ).RivalStates[1] );
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
			// After the dialog the league list comes back under the "_League0000" path, locked.
			Assert.True( Until( () => GameObject.Find( "_League0000/Button_Nyujo" ) != null ) );
			Assert.True( Locked( "_League0000" ) );
		}

		[Fact]
		public void JoinFightAndSeeTheResult()
		{
			Assert.True( Veteran() );
			Assert.True( ToColosseum() );
			Tap( "League0000/Button_Nyujo" );
			Assert.True( Until( () => GameObject.Find( "Button_Yes" ) != null ) );
			Tap( "Button_Yes" );
			Assert.True( Until( () => GameObject.Find( "r_00000/Button_Battle" ) != null ) );
			// Entering league 0 took one of the five tickets Veteran gave.
			Assert.Equal( 4, Me.ColosseumTicket );
			// The first card learns War Cry (ATK and DEF up) and Fireball (its INT in damage, as the card list shows it, with its
			// personality's ratio: 18 at level 1); the rival's card has Venom Bite and Double Slash.
			Me.FindCard( Me.Decks[1][0] ).Abilities = new int[] { 1003, 1001, 0 };
			Tap( "r_00000/Button_Battle" );
			Assert.True( Until( () => GameObject.Find( "Button_Next" ) != null ) );
			Assert.Equal( "CARDBATTLE_RESULT_WIN", GameObject.Find( "Label_Result" ).GetComponent<UILabel>().text );
			List<IBattleLogInfo> events = GameMng.Inst.ThisScene<SceneCardBattle>().Events;
			BattleLogInfoAbility cry = (BattleLogInfoAbility)events.Find( e => e is BattleLogInfoAbility && ( (BattleLogInfoAbility)e ).AbilityID == 1003 );
			Assert.Equal( new EBattleEnhanceTextId[] { EBattleEnhanceTextId.eATK, EBattleEnhanceTextId.eDEF }, cry.GetBufText() );
			// The Fireball row is found by its fourth column, ability ID 1001; Convert.ToInt32 is
			// used because the columns are boxed values; its seventh column, 18, equals the card's
			// Int checked next.
			object[] fire = Array.Find( GameMng.Inst.ColosseumMng.BattleLog, r => Convert.ToInt32( ( (object[])r )[3] ) == 1001 ) as object[];
			Assert.Equal( 18, GameMng.Inst.PlayerInfo.Card.GetCardByID( Me.Decks[1][0] ).Int );
			Assert.Equal( new object[] { 2, 0, 0, 1001, -1, 0, 18 }, fire.Take( 7 ).Select( v => (object)Convert.ToInt32( v ) ).ToArray() );
			// The events must also hold a poison entry for ePlayer1 and a repeat of two attacks.
			Assert.Contains( events, e => e is BattleLogInfoPoison && ( (BattleLogInfoPoison)e ).PlayerIdx == EBattlePlayer.ePlayer1 );
			Assert.Contains( events, e => e is BattleLogInfoRepeat && ( (BattleLogInfoRepeat)e ).AttackCount == 2 );
			Assert.True( GameMng.Inst.CurrentCardBattleWin );
			// The win is stored on the server as 10 league points and one medal.
			Assert.Equal( 10, Me.FindLeague( 1, 0 ).Point );
			Assert.Equal( 1, Me.Medal );
			// Next leaves the result for the rival list, whose row for this rival then shows the
			// win sprite.
			Tap( "Button_Next" );
			Assert.True( Until( () => GameObject.Find( "r_00000/Tex_Result" ) != null ) );
			Assert.Equal( "text_WIN", GameObject.Find( "r_00000/Tex_Result" ).GetComponent<UISprite>().spriteName );
		}

		// Joins league 0 from the league list and waits for its rivals.
		void Join()
		{
			Assert.True( Veteran() );
			Assert.True( ToColosseum() );
			Tap( "League0000/Button_Nyujo" );
			Assert.True( Until( () => GameObject.Find( "Button_Yes" ) != null ) );
			Tap( "Button_Yes" );
			// Waits for the second rival's row, so both r_00000 and r_00001 exist when Join
			// returns.
			Assert.True( Until( () => GameObject.Find( "r_00001/Button_Battle" ) != null ) );
		}

		[Fact]
		public void TheStrongRivalWinsAndTheBattleIsUsedUp()
		{
			Join();
			Tap( "r_00001/Button_Battle" );
			Assert.True( Until( () => GameObject.Find( "Button_Next" ) != null ) );
			Assert.Equal( "CARDBATTLE_RESULT_LOSE", GameObject.Find( "Label_Result" ).GetComponent<UILabel>().text );
			// Swift Step raises only SPD: the row after it names that status.
			Assert.Contains( GameMng.Inst.ThisScene<SceneCardBattle>().Events, e => e is BattleLogInfoAbility && ( (BattleLogInfoAbility)e ).GetBufText()[0] == EBattleEnhanceTextId.eSPD );
			Assert.False( GameMng.Inst.CurrentCardBattleWin );
			// The loss is kept on the server as Lose 1, no points and Least 1.
			Account.League league = Me.FindLeague( 1, 0 );
			Assert.Equal( 1, league.Lose );
			Assert.Equal( 0, league.Point );
			Assert.Equal( 1, league.Least );
			Tap( "Button_Next" );
			Assert.True( Until( () => GameObject.Find( "r_00001/Tex_Result" ) != null ) );
			Assert.Equal( "text_LOSE", GameObject.Find( "r_00001/Tex_Result" ).GetComponent<UISprite>().spriteName );
			// The row's battle button loses its collider, so this rival cannot be fought again.
			Assert.False( GameObject.Find( "r_00001/Button_Battle" ).GetComponent<Collider>().enabled );
		}

		[Fact]
		public void TheArenaDecksAutoEditAsksTheLeagueAndBuildsThatLeaguesDeck()
		{
			Assert.True( Veteran() && ToColosseum() );
			Frames( 30 );
			// Deck editing opened from the colosseum makes auto-edit ask for a league first.
			Tap( "Button_Party" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneDeckEdit>() != null ) );
			Frames( 30 );
			Tap( "Button_AutoEdit" );
			Assert.True( Until( () => Enabled( "league_display2" ) ) );	// a button a league, in their sort order
			Tap( "league_display2" );
			Assert.True( Until( () => GameObject.Find( "Label_New_Num" ) != null ) );
			Assert.Equal( "5", GameObject.Find( "Label_New_Num" ).GetComponent<UILabel>().text );	// league 2 takes 5 cards at most
		}

		[Fact]
		public void ADeckTooSmallForTheLeagueIsTurnedAwayWithoutTakingATicket()
		{
			Assert.True( Veteran() );
			Assert.True( ToColosseum() );
			// League 1's entry is refused with an OK dialog before any ticket is taken: all five
			// remain and FindLeague(1, 1) finds no record.
			Tap( "League0001/Button_Nyujo" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( 5, Me.ColosseumTicket );
			Assert.Null( Me.FindLeague( 1, 1 ) );
		}

		[Fact]
		public void WithoutATicketTheEntryOffersTheTicketShop()
		{
			Assert.True( Veteran( 0 ) );
			Assert.True( ToColosseum() );
			// Veteran(0) synced an empty ticket count, which the client's PlayerInfo holds before
			// the entry tap.
			Assert.Equal( 0, GameMng.Inst.PlayerInfo.Value.ColosseumTicket );
			Tap( "League0000/Button_Nyujo" );
			// Without a ticket the entry opens a yes/no dialog and no league record is made.
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemYesNo(Clone)" ) != null ) );
			Assert.Null( Me.FindLeague( 1, 0 ) );
		}

		[Fact]
		public void ATicketBoughtWithCoinsInTheShopTheEntryOffers()
		{
			Assert.True( Veteran( 0 ) );
			// Coins are set on the server after Veteran's sync, so a second sync is needed for the
			// client to see 25.
			Me.Coin = 25;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) && ToColosseum() );
			Tap( "League0000/Button_Nyujo" );
			// Button_Buy in the dialog the entry opens leads to the ticket shop.
			Tap( "Button_Buy" );
			// A ticket row has no item slots, so it sorts as invalid (view priority int.MaxValue) and is named after that.
			Assert.True( Until( () => GameObject.Find( "UIColShop(Clone)/Panel/List/1_ShopItem_2147483647/Button_Buy" ) != null ) );
			Assert.Equal( "25", GameObject.Find( "UIColShop(Clone)/Panel/Label_Coin" ).GetComponent<UILabel>().text );
			// Buy, confirm with Yes, then acknowledge with Ok.
			Tap( "1_ShopItem_2147483647/Button_Buy" );
			Tap( "Button_Yes" );
			Tap( "Button_Ok" );
			// The coin label falls from 25 to 15, so a ticket costs 10 coins; server and client
			// then both hold one ticket.
			Assert.True( Until( () => GameObject.Find( "UIColShop(Clone)/Panel/Label_Coin" ).GetComponent<UILabel>().text == "15" ) );
			Assert.Equal( 1, Me.ColosseumTicket );
			Assert.Equal( 15, Me.Coin );
			Assert.Equal( 1, GameMng.Inst.PlayerInfo.Value.ColosseumTicket );
			// Label_Limit shows 9 after this one purchase.
			Assert.Equal( "9", GameObject.Find( "UIColShop(Clone)/Panel/Label_Limit" ).GetComponent<UILabel>().text );
		}

		[Fact]
		public void ShortOfCoinsTheTicketShopOffersThePayScene()
		{
			Assert.True( Veteran( 0 ) );
			// Five coins are fewer than the ten a ticket cost in the purchase test.
			Me.Coin = 5;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) && ToColosseum() );
			// Button_Ticket opens the same shop straight from the colosseum, with no entry
			// attempt.
			Tap( "Button_Ticket" );
			Tap( "1_ShopItem_2147483647/Button_Buy" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemYesNo(Clone)" ) != null ) );
			Tap( "Button_Yes" );
			// Yes on the shortage dialog moves to the pay scene; tickets and coins stay unchanged.
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.ePay ) );
			Assert.Equal( 0, Me.ColosseumTicket );
			Assert.Equal( 5, Me.Coin );
		}

		[Fact]
		public void TheRankingListsTheLeaguesPlayers()
		{
			// The stand-in's other players hold league 0 entries (settings otherPlayerLeagues): Rook 40, Ash 20, Vera 5 points.
			Join();
			Tap( "Button_Ranking" );
			// Waiting for row_003 means all four rows exist; names are built as "row_00" plus the
			// index, which holds only for indices below 10.
			Assert.True( Until( () => GameObject.Find( "UIColRankingWnd(Clone)/Grid/row_003" ) != null ) );
			// Highest points first, and the player, who has fought no battle in league 0, comes
			// last.
			string[] names = { "Rook", "Ash", "Vera", Me.Name };
			for( int i = 0; i < names.Length; i++ ) {
				Assert.Equal( names[i], GameObject.Find( "UIColRankingWnd(Clone)/Grid/row_00" + i + "/Label_Name" ).GetComponent<UILabel>().text );
			}
		}

		[Fact]
		public void MedalsAreExchangedForItemsUntilTheyRunOut()
		{
			Assert.True( Veteran() );
			// The medal is set on the server after Veteran's sync, yet the exchange screen is
			// expected to show it.
			Me.Medal = 1;
			// Find needs an item of template 1 already held; without one, reading Count throws
			// NullReferenceException.
			int items = Me.Items.Find( i => i.TemplateId == 1 ).Count;
			Assert.True( ToColosseum() );
			// Button_Rule opens the medal exchange list.
			Tap( "Button_Rule" );
			Assert.True( Until( () => GameObject.Find( "Item_1/Button_Exchange" ) != null ) );
			Assert.Equal( "1", GameObject.Find( "Label_Medal" ).GetComponent<UILabel>().text );
			Tap( "Item_1/Button_Exchange" );
			Assert.True( Until( () => GameObject.Find( "Button_Yes" ) != null ) );
			Tap( "Button_Yes" );
			// One medal buys one item of template 1: the label and the server's medals fall to 0
			// and the item count rises by one.
			Assert.True( Until( () => GameObject.Find( "Label_Medal" ).GetComponent<UILabel>().text == "0" ) );
			Assert.Equal( 0, Me.Medal );
			Assert.Equal( items + 1, Me.Items.Find( i => i.TemplateId == 1 ).Count );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Tap( "Button_Ok" );
			// The first OK dialog must be gone, so the dialog awaited next is a new one.
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) == null ) );
			// Out of medals: refused before asking the server.
			Tap( "Item_1/Button_Exchange" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			// No yes/no dialog opens and the item count stays put.
			Assert.Null( GameObject.Find( "Dialog_SystemYesNo(Clone)" ) );
			Assert.Equal( items + 1, Me.Items.Find( i => i.TemplateId == 1 ).Count );
		}
	}
}
