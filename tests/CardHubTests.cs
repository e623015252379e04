/*
 * Tests the card hub: the card slot purchase is driven through its buttons, while merge, sell and
 * deck changes are sent straight through ZALDENEXNetAPI. ToHub makes a new player, edits the
 * server-side account (tutorial count, coins, shop row) and syncs it to the client before moving
 * to the zombie select scene, so each test starts from the same hub. Send waits on Until for the
 * reply. Asserts then compare the server's Account with the client's PlayerInfo, or with what the
 * client's own MergeCardDeck and MergeCardInfo worked out beforehand.
 */
using System;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The card hub (Deadman): the card slot purchase, and the card commands its modes rest on.
	public class CardHubTests : GameTestBase
	{
		const int SLOTS = 1010;		// Tm_coin_shop_list: 5 slots for 10 coins, 4 times

		/// <summary>
		/// Looked up on every use by the logged-in account id, so it always reads the current
		/// server record.
		/// </summary>
		Account Account { get { return Server.State.FindAccount( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID ); } }

		// A player past the tutorial with these coins, at the hub.
		void ToHub( int coin = 50 )
		{
			Engine.RegisterLevel( "Home", typeof( SceneBase ) );
			Assert.True( NewPlayer() );
			Account.TutorialCount = 12;
			Account.Coin = coin;
			Account.CoinShop[SLOTS] = 0;	// the coin shop list names the slot row before any purchase
			// The account was changed directly on the server; the sync request below brings those
			// coins and counts into the client before the hub is shown.
			Frames( 60 );
			Assert.True( Send( NetCommand.REQ_API_PLAYER_GET_SYNC.ToRequest() ) );
			AppMng.Inst.SetNextScene( Define.EScene.eZombieSelect );
			// Waiting for Button_Merge is taken as the hub's UI being ready to tap.
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Merge" ) != null ) );
			Frames( 30 );
		}

		static bool Send( ReqApiBase req )
		{
			// Stays null until the callback runs; if Until gives up first, Send returns false just
			// as for a refused command.
			bool? result = null;
			ZALDENEXNetAPI.Send( req, ok => result = ok );
			Until( () => result.HasValue );
			return result == true;
		}

		/// <summary>
		/// GameObject.Find gives null for a missing name, so this then throws a
		/// NullReferenceException and fails the test.
		/// </summary>
		static string Label( string name ) { return GameObject.Find( name ).GetComponent<UILabel>().text; }

		// The last of the 4 purchases: the purchase reply's count (RocCoinShop) stops a 5th on the client.
		[Fact]
		public void BuyingCardSlotsRaisesTheCapAndSpendsCoins()
		{
			ToHub();
			// Three purchases already made: this one is the fourth, taking the cap from 100 to
			// 105, the coins from 50 to 40 and the count from 3 to 4.
			Account.CoinShop[SLOTS] = 3;
			Assert.Equal( "/100", Label( "Label_numMax" ) );
			Tap( "Button_Extension" );
			Assert.True( Until( () => GameObject.Find( "Button_Yes" ) != null ) );
			Frames( 30 );
			Tap( "Button_Yes" );
			Assert.True( Until( () => GameObject.Find( "Button_Ok" ) != null ) );
			Frames( 30 );
			Tap( "Button_Ok" );
			Assert.True( Until( () => Label( "Label_numMax" ) == "/105" ) );
			Assert.Equal( "40", Label( "Label_numCoin" ) );
			Assert.Equal( 105, Account.MaxCard );
			Assert.Equal( 4, Account.CoinShop[SLOTS] );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) == null ) );
			Tap( "Button_Extension" );
			// With the count at 4, a further tap shows only an OK dialog; its label holds the text
			// key itself.
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( "UI_CARDBINDER_BUY_03", GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ).GetComponent<UILabel>().text );
		}

		[Fact]
		public void ShortOfCoinsOffersThePayShop()
		{
			// 5 coins is short of the 10 a purchase costs, so answering yes goes to the pay shop
			// and the server keeps the cap at 100 and the coins at 5.
			ToHub( 5 );
			Tap( "Button_Extension" );
			Frames( 30 );
			Tap( "Button_Yes" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemYesNo(Clone)" ) != null ) );
			Frames( 30 );
			Tap( "Dialog_SystemYesNo(Clone)/Root/scale/Button_Yes" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.ePay ) );
			Assert.Equal( 100, Account.MaxCard );
			Assert.Equal( 5, Account.Coin );
		}

		[Fact]
		public void MergeLevelsTheBaseAndSpendsMoneyByTheClientsEstimate()
		{
			ToHub();
			Account.Decks[0][3] = Account.NO_CARD;		// card 4 leaves the field deck and can be a sacrifice
			// Refreshing the deck list lets the client see that card 4 has left the deck, so
			// MergeCardDeck accepts it as a sacrifice.
			Assert.True( Send( NetCommand.REQ_API_DECK_GET_LIST.ToRequest() ) );
			CardInfo[] cards = GameMng.Inst.PlayerInfo.Card.GetCardAry();
			int baseId = cards[0].UniqueCardID, mateId = cards[3].UniqueCardID, gp = GameMng.Inst.PlayerInfo.Value.GP;
			// The client's merge estimate is worked out before the fusion request, so the level
			// and GP reply can be checked against it.
			MergeCardDeck deck = new MergeCardDeck();
			deck.Init( cards );
			deck.SetMergeBaseByUID( baseId );
			deck.InitSelectList( false );
			deck.SetSelect( mateId );
			deck.UpdateSelectList();
			deck.MergeEstimate();
			Assert.True( deck.GetTotalLevel() > 1 );

			ReqApiCardFusion req = (ReqApiCardFusion)NetCommand.REQ_API_CARD_FUSION.ToRequest();
			req.unique_card_id = baseId;
			req.sacrifice_card_list = new int[] { mateId };
			Assert.True( Send( req ) );
			Assert.Equal( deck.GetTotalLevel(), GameMng.Inst.PlayerInfo.Card.GetCardByID( baseId ).Level );
			Assert.Equal( gp - deck.GetTotalCost(), GameMng.Inst.PlayerInfo.Value.GP );
			Assert.Null( GameMng.Inst.PlayerInfo.Card.GetCardByID( mateId ) );
			// The player starts with 9 cards; the sacrifice removes one, leaving 8.
			Assert.Equal( 8, Account.Cards.Count );
		}

		[Fact]
		public void DeckCardsCannotBeSoldButOthersSellForTheirRarity()
		{
			ToHub();
			CardInfo[] cards = GameMng.Inst.PlayerInfo.Card.GetCardAry();
			ReqApiCardSell sell = (ReqApiCardSell)NetCommand.REQ_API_CARD_SELL.ToRequest();
			sell.card_list = new int[] { cards[0].UniqueCardID };
			// cards[0] is in a deck, so the sale is refused and all 9 cards remain.
			Assert.False( Send( sell ) );
			Assert.Equal( 9, Account.Cards.Count );

			ReqApiDeckUpdate update = (ReqApiDeckUpdate)NetCommand.REQ_API_DECK_UPDATE.ToRequest();
			update.deck_type = 0;
			// Ten slots, with -1 for an empty one: cards[1] alone fills deck type 0 and, below,
			// deck type 1, so cards[0] is left in neither and can be sold.
			update.card_list = new int[] { cards[1].UniqueCardID, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
			Assert.True( Send( update ) );
			Assert.False( GameMng.Inst.PlayerInfo.Deck.IsFindInDeck( cards[0] ) && Account.DeckPosition( 1, cards[0].UniqueCardID ) < 0 );
			update = (ReqApiDeckUpdate)NetCommand.REQ_API_DECK_UPDATE.ToRequest();
			update.deck_type = 1;
			update.card_list = new int[] { cards[1].UniqueCardID, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
			Assert.True( Send( update ) );
			int gp = GameMng.Inst.PlayerInfo.Value.GP;
			sell = (ReqApiCardSell)NetCommand.REQ_API_CARD_SELL.ToRequest();
			sell.card_list = new int[] { cards[0].UniqueCardID };
			Assert.True( Send( sell ) );
			// The GP gained must match the sell price the client's MergeCardInfo gives for that
			// card.
			Assert.Equal( gp + new MergeCardInfo( cards[0] ).SellRankMoney, GameMng.Inst.PlayerInfo.Value.GP );
			Assert.Null( GameMng.Inst.PlayerInfo.Card.GetCardByID( cards[0].UniqueCardID ) );
		}

		[Fact]
		public void ADeckWithAStrangersCardIsRefused()
		{
			ToHub();
			ReqApiDeckUpdate update = (ReqApiDeckUpdate)NetCommand.REQ_API_DECK_UPDATE.ToRequest();
			update.deck_type = 0;
			// 9999 is not one of this player's cards, so the server must refuse the deck.
			update.card_list = new int[] { 9999, -1, -1, -1, -1, -1, -1, -1, -1, -1 };
			// A copy is taken because comparing against the same array would pass even if the
			// server changed it in place.
			int[] before = (int[])Account.Decks[0].Clone();
			Assert.False( Send( update ) );
			Assert.Equal( before, Account.Decks[0] );
		}
	}
}
