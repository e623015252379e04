using System;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The merge screen (from the card hub): merge a base card with sacrifices, sell cards.
	public class MergeTests : GameTestBase
	{
		// A player past the tutorial, from Home through the footer's Deadman to the hub's mode button.
		void ToMerge( string mode, Action<Account> setUp = null )
		{
			Assert.True( NewPlayer() );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck() ) );
			Me.TutorialCount = 12;
			Me.Decks[0][3] = Me.Decks[0][4] = Account.NO_CARD;	// two cards leave the field deck: they can be sacrificed or sold
			if( setUp != null ) setUp( Me );
			bool done = false;
			AccessMng.RequestSynchroAfterPresent( ok => done = ok );	// player, cards and items again
			Assert.True( Until( () => done ) );
			done = false;
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_DECK_GET_LIST.ToRequest(), ok => done = ok );
			Assert.True( Until( () => done ) );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Merge" ) != null ) );
			Tap( mode );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneZombieMergeEmpower>() != null ) );
			Frames( 30 );
		}

		static bool Shown( string name ) { GameObject go = GameObject.Find( name ); return go != null && go.activeInHierarchy; }

		[Fact]
		public void TheSortWindowsOrderPickAndTheTwoStarCardGoesLast()
		{
			ToMerge( "Button_Merge" );
			Assert.Equal( "TEX_PARAM_SORT_S_00", GameObject.Find( "m_SortRareLabel" ).GetComponent<UILabel>().text );
			Tap( "m_SortRareButton" );
			Assert.True( Until( () => GameObject.Find( "UISortParamator(Clone)" ) != null ) );
			Frames( 30 );
			Tap( "1_RareLow" );
			Assert.True( Until( () => GameObject.Find( "UISortParamator(Clone)" ) == null ) );
			Assert.Equal( "TEX_PARAM_SORT_S_01", GameObject.Find( "m_SortRareLabel" ).GetComponent<UILabel>().text );	// rarity, lowest first
			for( int i = 0; i < 10; i++ ) Tap( "Button_Right" );
			Assert.Equal( 106, AJUICardScroll.SharedInstance.getFocusCard().BaseCard.TemplateID );
		}

		[Fact]
		public void MergingTheFocusedCardWithAPickedSacrificeLevelsItUp()
		{
			ToMerge( "Button_Merge" );
			MergeCardDeck deck = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().GetMergeCardDeck();
			int baseId = deck.MergeBase.UniqueCardID, level = deck.MergeBase.Level, gp = GameMng.Inst.PlayerInfo.Value.GP;
			Tap( "Button_Mix" );
			Tap( "MultiSelect/Button" );
			Frames( 30 );
			Tap( "Card02" );
			int mateId = deck.GetSelectList()[0];
			Tap( "Button_SelectOK" );
			Tap( "Button_SelectOK" );
			int total = deck.GetTotalLevel(), cost = deck.GetTotalCost();
			Tap( "Button_MergeOK" );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.Card.GetCardByID( mateId ) == null ) );
			Assert.True( total > level );
			Assert.Equal( total, GameMng.Inst.PlayerInfo.Card.GetCardByID( baseId ).Level );
			Assert.Equal( total, Me.FindCard( baseId ).Level );
			Assert.Equal( gp - cost, GameMng.Inst.PlayerInfo.Value.GP );
			Assert.Null( Me.FindCard( mateId ) );
		}

		[Fact]
		public void SellingAPickedCardGivesItsPrice()
		{
			ToMerge( "Button_Sell" );
			Frames( 30 );
			int gp = GameMng.Inst.PlayerInfo.Value.GP, count = Me.Cards.Count;
			Tap( "Card02" );
			int uid = AJUICardScroll.SharedInstance.getFocusUid();
			int price = new MergeCardInfo( GameMng.Inst.PlayerInfo.Card.GetCardByID( uid ) ).SellRankMoney;
			Tap( "Button_SellOK" );
			Tap( "Button_SellYes" );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.Card.GetCardByID( uid ) == null ) );
			Assert.Equal( gp + price, GameMng.Inst.PlayerInfo.Value.GP );
			Assert.Equal( gp + price, Me.Gp );
			Assert.Equal( count - 1, Me.Cards.Count );
		}

		// A card of a deck is not offered: picking it again only unpicks, and nothing is sold without a pick.
		[Fact]
		public void DeckCardsAreNotOfferedAndAnEmptyPickSellsNothing()
		{
			ToMerge( "Button_Sell" );
			Frames( 30 );
			Tap( "Card02" );
			Tap( "Card02" );
			Assert.Equal( 0, GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().GetSelectCount() );
			Assert.False( GameObject.Find( "Button_SellOK" ).GetComponent<UIButton>().isEnabled );
			for( int i = 0; i < 3; i++ ) Tap( "Button_Right" );
			Assert.False( GameMng.Inst.PlayerInfo.Deck.IsFindInDeck( AJUICardScroll.SharedInstance.getFocusCard() ) );
			Assert.Equal( 9, Me.Cards.Count );
		}

		// Past the tutorial the drinks open from the focused card's Empower button; a drink used raises the card's stat.
		[Fact]
		public void ADrinkUsedOnTheFocusedCardRaisesItsStat()
		{
			ToMerge( "Button_Merge" );
			Me.Items.Add( new Account.Item { Index = Me.NextIndex++, TemplateId = 11, Count = 3 } );	// an hp drink
			bool done = false;
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_ITEM_GET_LIST.ToRequest(), ok => done = ok );
			Assert.True( Until( () => done ) );
			int uid = AJUICardScroll.SharedInstance.getFocusUid();
			Tap( "Button_Empower" );
			Tap( "11" );
			Tap( "Button_Add" );
			Tap( "Button_Add" );
			Tap( "Button_OK" );
			Assert.True( Until( () => Me.Items.Find( i => i.TemplateId == 11 ).Count == 1 ) );
			Assert.Equal( 20, Me.GrowthOf( uid ).Ext[0] );
			Assert.Equal( 12, Me.TutorialCount );
		}

		// The hub's Scrap mode lists the cards like Sell; a picked card is scrapped (CARD_SCRAP) and leaves the player.
		[Fact]
		public void ScrappingAPickedCardRemovesIt()
		{
			ToMerge( "Button_Scrap" );
			Frames( 30 );
			int count = Me.Cards.Count;
			Tap( "Card02" );
			int uid = AJUICardScroll.SharedInstance.getFocusUid();
			Tap( "Button_SellOK" );
			Tap( "Button_SellYes" );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.Card.GetCardByID( uid ) == null ) );
			Assert.Null( Me.FindCard( uid ) );
			Assert.Equal( count - 1, Me.Cards.Count );
		}

		// A card at its level cap shows Re-death: two picked sacrifices fill its points (CARD_REINCARNAT_PREPARE), then it is
		// re-deathed (CARD_REINCARNAT): level 1 again under the rarity's raised cap; the first re-death shows its talk once.
		[Fact]
		public void ReDeathOfACardAtItsCapStartsItAgainAtLevelOne()
		{
			ToMerge( "Button_Merge", a => { a.Gp = 5000; a.Cards.ForEach( c => c.Level = c.LevelMax ); } );
			int uid = AJUICardScroll.SharedInstance.getFocusUid();
			Assert.False( Enabled( "Button_Mix" ) );
			Tap( "Button_ReDeath" );
			Assert.NotNull( ReadEvent() );	// the first re-death's talk
			Frames( 30 );
			Tap( "Card02" );
			Tap( "Button_Right" );
			Frames( 30 );
			Tap( "Card02" );
			Assert.Equal( 2, GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().GetSelectCount() );
			Tap( "Button_SelectOK" );
			Tap( "Button_SelectOK" );
			Tap( "Button_MergeOK" );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.Card.GetCardByID( uid ).Level == 1 ) );
			Assert.Equal( 40, Me.FindCard( uid ).LevelMax );
			Assert.Equal( 1, Me.GrowthOf( uid ).ReincarnateCount );
			Assert.Equal( 4000, Me.Gp );
			Assert.Equal( 7, Me.Cards.Count );
			Assert.True( ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ETutorial.eRedeath ) );
		}

		// A card with abilities to spare (107, level 30: ability_0..3 open); the reset window picks its three; the reset item pays.
		int AbilityCard( Account a, int coin, bool item )
		{
			Account.Card card = new Account.Card { Index = a.NextIndex++, TemplateId = 107, Personality = 1, Level = 30, LevelMax = 30, Abilities = new int[] { 1001, 1002, 1003 } };
			a.Cards.Insert( 0, card );
			a.Coin = coin;
			if( item ) a.Items.Add( new Account.Item { Index = a.NextIndex++, TemplateId = 19, Count = 1 } );
			return card.Index;
		}

		[Fact]
		public void AbilityResetKeepsThePickedAbilitiesForTheItem()
		{
			int uid = 0;
			ToMerge( "Button_Merge", a => uid = AbilityCard( a, 0, true ) );
			Assert.Equal( uid, AJUICardScroll.SharedInstance.getFocusUid() );
			Tap( "Button_AbilityReset" );
			Tap( "Status/Ability3" );
			Tap( "Status/Ability4" );
			Tap( "Button_Item" );
			Tap( "Button_ResetOK" );
			Assert.True( Until( () => Me.Items.Find( i => i.TemplateId == 19 ) == null ) );
			Assert.Equal( new int[] { 1001, 1002, 1004 }, Me.FindCard( uid ).Abilities );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.Card.GetCardByID( uid ).CardAbility.GetAbilityTempIdAry()[2] == 1004 ) );
		}

		[Fact]
		public void AnAbilityTappedOnTheStatusShowsItsDetailUntilClosed()
		{
			ToMerge( "Button_Merge", a => AbilityCard( a, 0, false ) );
			string name = AJUICardScroll.SharedInstance.getFocusCard().CardAbility.GetAbility( 0 ).Name;
			Tap( "Ability0" );
			Assert.True( Until( () => GameObject.Find( "AbilityInfoWnd(Clone)" ) != null ) );
			Assert.Equal( name, GameObject.Find( "AbilityInfoWnd(Clone)/Label_Name" ).GetComponent<UILabel>().text );
			Tap( "AbilityInfoWnd(Clone)/Button_Close" );
			Assert.True( Until( () => GameObject.Find( "AbilityInfoWnd(Clone)" ) == null ) );
		}

		// With neither the item nor the coins, the reset offers the coin shop.
		[Fact]
		public void AbilityResetShortOfCoinsOffersThePayShop()
		{
			ToMerge( "Button_Merge", a => AbilityCard( a, 4, false ) );
			Tap( "Button_AbilityReset" );
			Tap( "Button_Coin" );
			Tap( "Button_Yes" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.ePay ) );
		}
	}
}
