/*
 * Takes a new player to the card hub and drives deck editing and the gear screens by taps,
 * checking the results on the server account Me. Server-side changes (tutorial count, added gear,
 * a deck slot) are written straight into Me before the screen that shows them opens. ToHub is the
 * common start, and ToDeckEdit and GearAtHub each add one screen. Deck checks read Me.Decks[0]
 * after leaving for the hub, because the deck reaches the server on leaving.
 */
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// Deck editing (a slot, a card from the scroll, the update on leaving; auto-edit) and gear (the list, equipping a card).
	public class DeckTests : GameTestBase
	{
		// A player past the tutorial, from Home to the card hub.
		void ToHub()
		{
			Assert.True( NewPlayer() );
			// Waits for Home with its footer no longer moving before the tutorial count is
			// changed.
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck() ) );
			Me.TutorialCount = 12;
			bool done = false;
			// The sync carries the server-side tutorial count to the client; the hub button is
			// then awaited until enabled.
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) && Until( () => GameObject.Find( "Button_deadman" ).GetComponent<UIButton>().isEnabled ) );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Deck" ) != null ) );
			Frames( 30 );
		}

		void ToDeckEdit()
		{
			ToHub();
			Tap( "Button_Deck" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneDeckEdit>() != null ) );
			Frames( 30 );
		}

		// The server gives the player a piece of gear; the hub's gear list shows it.
		Account.Equip GearAtHub()
		{
			ToHub();
			// Index takes NextIndex before the increment, so each gear added this way gets an
			// index of its own.
			Account.Equip gear = new Account.Equip { Index = Me.NextIndex++, TemplateId = 1, LevelMax = 10 };
			Me.Equips.Add( gear );
			Tap( "Button_Gear" );
			Assert.True( Until( () => GameObject.Find( "EquipPanel001/Icon01" ) != null ) );
			Frames( 30 );
			return gear;
		}

		/// <summary>
		/// Both helpers throw NullReferenceException when the object is missing.
		/// </summary>
		static string Label( string name ) { return GameObject.Find( name ).GetComponent<UILabel>().text; }

		static bool Shown( string sprite ) { return GameObject.Find( sprite ).GetComponent<UISprite>().enabled; }

		[Fact]
		public void APickedCardGoesIntoTheSlotAndTheServerKeepsTheDeck()
		{
			ToDeckEdit();
			int first = Me.Decks[0][0];
			Tap( "Slot01" );
			Assert.True( Until( () => GameObject.Find( "Card02" ) != null ) );
			Frames( 60 );
			// Button_Right moves the scroll's focus off the slot's own card; the focused uid is
			// the card the slot should then hold.
			Tap( "Button_Right" );
			Frames( 30 );
			int picked = AJUICardScroll.SharedInstance.getFocusUid();
			Assert.NotEqual( first, picked );
			Tap( "Card02" );
			Frames( 60 );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
			// Read after leaving for the hub, once the server holds the deck.
			Assert.Equal( picked, Me.Decks[0][0] );
		}

		// Picking the slot's own card again takes it out of the deck; the cards after it move up.
		[Fact]
		public void PickingTheSlotsOwnCardEmptiesTheSlot()
		{
			ToDeckEdit();
			int second = Me.Decks[0][1];
			Tap( "Slot01" );
			Assert.True( Until( () => GameObject.Find( "Card02" ) != null ) );
			Frames( 60 );
			// With the scroll unmoved, Card02 is the slot's own card.
			Tap( "Card02" );
			Frames( 60 );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
			// The emptied first slot is filled by the former second card.
			Assert.Equal( second, Me.Decks[0][0] );
		}

		// A slot's detail button shows its card until the return closes the detail.
		[Fact]
		public void TheSlotsDetailButtonShowsItsCard()
		{
			ToDeckEdit();
			Tap( "Slot02/Button_Detail" );
			// The detail shows the card's level over 30.
			Assert.Equal( Me.FindCard( Me.Decks[0][1] ).Level + "/30", Label( "UI/Detail/Label_Level" ) );
			Tap( "_ButtonReturn" );
			// The return closes only the detail; the scene stays deck editing.
			Assert.True( Until( () => GameObject.Find( "UI/Detail" ) == null ) );
			Assert.Equal( Define.EScene.eDeckEdit, AppMng.Inst.NowScene );
		}

		[Fact]
		public void AutoEditShowsTheTotalsBeforeAndAfterAndKeepsTheNewDeck()
		{
			ToDeckEdit();
			Tap( "Button_AutoEdit" );
			Assert.True( Until( () => GameObject.Find( "Ok" ) != null ) );
			Frames( 30 );
			// The first deck holds four cards before auto-edit and nine after.
			Assert.Equal( "4", Label( "Label_Prev_Num" ) );
			Assert.Equal( "9", Label( "Label_New_Num" ) );
			Tap( "Ok" );
			Assert.True( Until( () => GameObject.Find( "UIAutoEdit(Clone)" ) == null ) );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
			// Counts the slots that are not NO_CARD, so the kept deck has nine cards.
			Assert.Equal( 9, System.Array.FindAll( Me.Decks[0], id => id != Account.NO_CARD ).Length );
		}

		[Fact]
		public void LeavingWithoutAChangeSendsNothing()
		{
			ToDeckEdit();
			Tap( "Slot02" );
			Assert.True( Until( () => GameObject.Find( "Card02" ) != null ) );
			Frames( 60 );
			Tap( "_ButtonReturn" );		// the first return closes the card pick
			Frames( 60 );
			Me.Decks[0][1] = Account.NO_CARD;	// a change of the server's own; a DECK_UPDATE would overwrite it
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
			// The server's own change survives, so leaving sent no deck update.
			Assert.Equal( Account.NO_CARD, Me.Decks[0][1] );
		}

		[Fact]
		public void TheGearListShowsTheNewGearAndClosesBackToTheHub()
		{
			GearAtHub();
			// One page, and only the first icon shows the new mark and a level.
			Assert.Equal( "1/1", Label( "Label_Page" ) );
			Assert.True( Shown( "EquipPanel001/Icon01/Mark_New" ) && GameObject.Find( "EquipPanel001/Icon01/Label_ItemLv" ).GetComponent<UILabel>().enabled );
			Assert.False( GameObject.Find( "EquipPanel001/Icon02/Label_ItemLv" ).GetComponent<UILabel>().enabled );
			// Return closes the list and stays in the hub.
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => GameObject.Find( "UIEquipList(Clone)" ) == null ) );
			Assert.Equal( Define.EScene.eZombieSelect, AppMng.Inst.NowScene );
		}

		// The hub's gear list: the first pick is levelled up with the second, a third is disposed, the last tapped is marked.
		[Fact]
		public void PickedGearLevelsUpIsDisposedOrMarkedAsAFavourite()
		{
			ToHub();
			// The counts below fall 3, 2, 1, which shows the new player owned no gear before these
			// three.
			for( int i = 0; i < 3; i++ ) Me.Equips.Add( new Account.Equip { Index = Me.NextIndex++, TemplateId = 1, LevelMax = 10 } );
			Tap( "Button_Gear" );
			Assert.True( Until( () => GameObject.Find( "EquipPanel001/Icon03" ) != null ) );
			Frames( 30 );
			Tap( "EquipPanel001/Icon01" );
			Tap( "EquipPanel001/Icon02" );
			// Levelling up consumes the second pick: one gear fewer and the first at level 2.
			Tap( "Button_LevelUp" );
			Assert.True( Until( () => Me.Equips.Count == 2 ) );
			Assert.Equal( 2, Me.Equips[0].Level );
			Frames( 30 );
			// Icon02 then holds one of the two remaining gears, which is disposed.
			Tap( "EquipPanel001/Icon02" );
			Tap( "Button_Dispose" );
			Assert.True( Until( () => Me.Equips.Count == 1 ) );
			Frames( 30 );
			Tap( "EquipPanel001/Icon01" );
			Tap( "Button_MarkFavorite" );
			Tap( "_ButtonReturn" );
			// The favourite mark is checked only after the list is left.
			Assert.True( Until( () => Me.Equips[0].Favorite ) );
		}

		[Fact]
		public void TheGearListSortsByLevelAndFiltersToTheFavourites()
		{
			ToHub();
			Account.Equip low = new Account.Equip { Index = Me.NextIndex++, TemplateId = 1, LevelMax = 10 };
			// low keeps the default level; high is level 7 and the only favourite.
			Account.Equip high = new Account.Equip { Index = Me.NextIndex++, TemplateId = 1, Level = 7, LevelMax = 10, Favorite = true };
			Me.Equips.Add( low );
			Me.Equips.Add( high );
			Tap( "Button_Gear" );
			Assert.True( Until( () => GameObject.Find( "EquipPanel001/Icon02" ) != null ) );
			Frames( 30 );
			// shows tells whether the named icon holds the gear with that index.
			System.Func<string, int, bool> shows = ( icon, index ) => GameObject.Find( "EquipPanel001/" + icon ).GetComponent<UIEquipListPanelIcon>().IsMatchIndex( index );
			Tap( "Button_Sort" );
			Tap( "Button_LvLow" );
			Assert.True( Until( () => shows( "Icon01", low.Index ) && shows( "Icon02", high.Index ) ) );
			Tap( "Button_Sort" );
			Tap( "Button_LvHi" );
			Assert.True( Until( () => shows( "Icon01", high.Index ) && shows( "Icon02", low.Index ) ) );
			Tap( "Button_Filter" );
			Tap( "Button_Favorite" );
			// With the favourite filter only high is listed and the second icon is empty.
			Assert.True( Until( () => shows( "Icon01", high.Index ) && GameObject.Find( "EquipPanel001/Icon02" ).GetComponent<UIEquipListPanelIcon>().isNullable ) );
		}

		[Fact]
		public void GearPickedForACardIsWornAndPickingItAgainTakesItOff()
		{
			Account.Equip gear = GearAtHub();
			// Back to the hub, then into deck editing for the first slot's card.
			Tap( "_ButtonReturn" );
			Frames( 30 );
			Tap( "Button_Deck" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneDeckEdit>() != null ) );
			Frames( 30 );
			int card = Me.Decks[0][0];
			Tap( "Slot01" );
			Frames( 60 );
			Tap( "Button_EquipEdit" );
			Assert.True( Until( () => GameObject.Find( "UIEquipment(Clone)" ) != null ) );
			Frames( 30 );
			Tap( "EquipPanel001/Icon01" );
			// Equipping shows three ways: the gear's Card, the client card's IsEquipped, and the
			// card's growth entry holding the gear index.
			Assert.True( Until( () => gear.Card == card && GameMng.Inst.PlayerInfo.Card.GetCardByID( card ).IsEquipped ) );
			Assert.Equal( gear.Index, Me.GrowthOf( card ).Equip );
			Frames( 30 );
			// Tapping the worn gear again takes it off on both server and client.
			Tap( "EquipPanel001/Icon01" );
			Assert.True( Until( () => gear.Card == Account.NO_CARD && !GameMng.Inst.PlayerInfo.Card.GetCardByID( card ).IsEquipped ) );
		}

		[Fact]
		public void GearTheAccountDoesNotOwnIsRefused()
		{
			ToHub();
			int card = Me.Decks[0][0];
			// The request is built and sent directly, without any screen.
			ReqApiCardEquip req = (ReqApiCardEquip)NetCommand.REQ_API_CARD_EQUIP.ToRequest();
			req.unique_card_id = card;
			// No gear was given to this account in this test, so index 9999 names none it owns.
			req.equip_index = 9999;
			// Nullable, so the callback's arrival can be told apart from a false result.
			bool? ok = null;
			ZALDENEXNetAPI.Send( req, done => ok = done );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );	// the server's refusal is told
			Frames( 30 );
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
			// The callback is awaited after the dialog closes and must report failure; the card
			// stays without gear on both sides.
			Assert.True( Until( () => ok.HasValue ) );
			Assert.False( ok.Value );
			Assert.Equal( Account.NO_CARD, Me.GrowthOf( card ).Equip );
			Assert.False( GameMng.Inst.PlayerInfo.Card.GetCardByID( card ).IsEquipped );
		}
	}
}
