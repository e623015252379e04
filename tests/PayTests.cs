using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The coin shop (ScenePay) from a new player: the age check, the product list and purchases on the billing stand-in.
	public class PayTests : GameTestBase
	{
		static string Text( string path )
		{
			return GameObject.Find( path ).GetComponent<UILabel>().text;
		}

		// A new player opens the shop as the code does (COIN_BONUS_EVENT first) and answers the age question.
		void OpenShop( string ageButton )
		{
			Assert.True( NewPlayer() );
			Frames( 60 );	// the change to the next scene ends
			ScenePay.GoToScenePay( null );
			Assert.True( Until( () => GameObject.Find( ageButton ) != null ) );
			Tap( ageButton );
			Assert.True( Until( () => GameObject.Find( "Grid/002" ) != null ) );
		}

		[Fact]
		public void ShopListsTheOfferedProductsAndACancelledPurchaseGrantsNothing()
		{
			OpenShop( "Button_20More" );
			Assert.Equal( 1, Me.BirthType );
			// Sorted by view_priority; the row with draw_flag 0 is not offered.
			Assert.Equal( "26", Text( "Grid/000/Label_Coin" ) );
			Assert.Equal( "￥600", Text( "Grid/001/Label_Price" ) );
			Assert.Equal( "10", Text( "Grid/003/Label_Coin" ) );
			Assert.Null( GameObject.Find( "Grid/004" ) );
			Assert.Equal( "50", Text( "MoneyNum/Label_coin" ) );

			Tap( "Grid/000" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Assert.Equal( "IAB_PURCHASE_CANCEL", Text( "Dialog_SystemOk(Clone)/Root/scale/Label" ) );
			Assert.Equal( 50, Me.Coin );
			Assert.Empty( Me.Receipts );
			Assert.Equal( 50, GameMng.Inst.PlayerInfo.Value.Coin );
		}

		[Fact]
		public void TheCoinBreakdownOpensOnceAndCloses()
		{
			OpenShop( "Button_20More" );
			Tap( "PSP2_Coin_BreakDown" );
			Assert.True( Until( () => GameObject.Find( "coinInfoPopupPrefab(Clone)" ) != null ) );
			Assert.True( Until( () => Text( "coinInfoPopupPrefab(Clone)/m_LabelDeposit" ) == "0" ) );
			Assert.Equal( "50", Text( "coinInfoPopupPrefab(Clone)/m_LabelCoin" ) );
			Tap( "PSP2_Coin_BreakDown" );	// already open: no second one
			Assert.Single( Object.FindObjectsOfType<UIDefine.CoinInfoPopup>() );
			Tap( "coinInfoPopupPrefab(Clone)/Button_Close" );
			Assert.True( Until( () => GameObject.Find( "coinInfoPopupPrefab(Clone)" ) == null ) );
			Assert.False( UIDefine.CoinInfoPopup.Exists );
		}

		[Fact]
		public void PaidPurchaseIsCreditedWithTheEventBonusAndCountsForTheUnderTwentyTotal()
		{
			OpenShop( "Button_16_19" );
			Assert.Equal( 0, Me.BirthType );
			Assert.Equal( "￥30,000", Text( "MoneyBalance/Label_ManeyBalance" ) );

			IABPlugin.TestSetNextPurchasePaid( true );
			Tap( "Grid/001" );	// 5 coins for 600 yen, 2 more while the coin bonus event lasts
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" ) != null ) );
			Assert.Equal( "IAP_SUCCESS", Text( "Dialog_SystemOk(Clone)/Root/scale/Label" ) );
			Tap( "Button_Ok" );
			Frames( 2 );
			Assert.Equal( 57, Me.Coin );
			Assert.Single( Me.Receipts );
			Assert.Equal( "57", Text( "MoneyNum/Label_coin" ) );
			Assert.Equal( "￥600", Text( "MoneyBalance/Label_Maney" ) );
			// The event's one bonus is used: the shop no longer shows it.
			Assert.False( GameMng.Inst.PlayerInfo.CoinBonusEvent.isBonusEventCoinActive );
			Assert.Null( GameObject.Find( "CoinBonus/Label_Bonus" ) );
			Assert.Null( GameObject.Find( "Grid/001/Label_Bonus" ) );	// nor do the products

			// The next purchase is cancelled again: the paid state was for one purchase only.
			Tap( "Grid/001" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ) != null && Text( "Dialog_SystemOk(Clone)/Root/scale/Label" ) == "IAB_PURCHASE_CANCEL" ) );
			Assert.Equal( 57, Me.Coin );
		}

		// A player past the tutorial short of coins for card slots goes from Home's card hub to the shop, buys a deposit
		// product (paid by the test's own call) and sees its days in the coin breakdown; a day later one day is paid.
		[Fact]
		public void ADepositBoughtFromTheCardHubsOfferShowsItsDaysAndPaysDaily()
		{
			// As AtRevision( eEndTutorial ), whose reload of Home is refused while Home is the scene (SetNextScene without isForce).
			Assert.True( NewPlayer() && AtHome() );
			Me.TutorialCount = (int)TutorialDefine.ETutorialRivision.eEndTutorial;
			AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f, null, true );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.TutorialCount == (int)TutorialDefine.ETutorialRivision.eEndTutorial ) && AtHome() );
			Me.Coin = 5;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Extension" ) != null ) );
			Frames( 30 );
			Tap( "Button_Extension" );
			Frames( 30 );
			Tap( "Button_Yes" );	// 10 coins for slots: too few, the shop is offered
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemYesNo(Clone)" ) != null ) );
			Frames( 30 );
			Tap( "Dialog_SystemYesNo(Clone)/Root/scale/Button_Yes" );
			Assert.True( Until( () => GameObject.Find( "Button_20More" ) != null ) );
			Tap( "Button_20More" );
			Assert.True( Until( () => GameObject.Find( "Grid/003" ) != null ) );
			Assert.NotNull( GameObject.Find( "CoinBonus/Label_Bonus" ) );	// the way in asked for the open coin bonus event

			IABPlugin.TestSetNextPurchasePaid( true );
			Tap( "Grid/003" );	// the deposit product: 10 coins now, 2 a day for 30 days
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" ) != null ) );
			Tap( "Button_Ok" );
			Tap( "PSP2_Coin_BreakDown" );
			Assert.True( Until( () => GameObject.Find( "coinInfoPopupPrefab(Clone)" ) != null && Text( "coinInfoPopupPrefab(Clone)/m_LabelDeposit" ) == "30" ) );
			Assert.Equal( "15", Text( "coinInfoPopupPrefab(Clone)/m_LabelCoin" ) );
			Tap( "coinInfoPopupPrefab(Clone)/Button_Close" );
			Assert.True( Until( () => GameObject.Find( "coinInfoPopupPrefab(Clone)" ) == null ) );

			Me.Deposits[0][2] -= 86400;	// a day has passed since the last look
			Tap( "PSP2_Coin_BreakDown" );
			Assert.True( Until( () => GameObject.Find( "coinInfoPopupPrefab(Clone)" ) != null && Text( "coinInfoPopupPrefab(Clone)/m_LabelDeposit" ) == "29" ) );
			Assert.Equal( "17", Text( "coinInfoPopupPrefab(Clone)/m_LabelCoin" ) );
			Assert.Equal( 17, Me.Coin );
		}

		// Under twenty with this month's total at the cap: the shop says so and offers nothing to buy.
		[Fact]
		public void UnderTwentyAtTheMonthlyCapIsRefusedBeforeAnyProductShows()
		{
			Assert.True( NewPlayer() );
			Frames( 60 );
			System.DateTime date = System.DateTime.UtcNow;
			Me.PurchaseMonthKey = date.Year * 12 + date.Month;
			Me.PurchaseMonth = 30000;
			bool done = false;
			ZALDENEXNetAPI.Send( NetCommand.REQ_API_PLAYER_GET_ASYNC.ToRequest(), ok => done = ok );
			Assert.True( Until( () => done ) );
			ScenePay.GoToScenePay( null );
			Assert.True( Until( () => GameObject.Find( "Button_16_19" ) != null ) );
			Frames( 60 );	// the change to the shop ends
			Tap( "Button_16_19" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ) != null ) );
			Assert.Equal( "AGE_RIFICATION_LIMIT", Text( "Dialog_SystemOk(Clone)/Root/scale/Label" ) );
			Assert.Null( GameObject.Find( "Grid/000" ) );
			Tap( "Button_Ok" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) );
			Assert.Equal( 0, Me.BirthType );
		}

		[Fact]
		public void AReceiptIsCreditedOnceAndOneWithoutSignatureNotAtAll()
		{
			Assert.True( NewPlayer() );
			Frames( 60 );
			string receipt = "{\"orderId\":\"GPA.1\",\"productId\":\"coin_0120\",\"purchaseTime\":0,\"purchaseState\":0}";
			Assert.Equal( ServerResultCode.SUCCESS, Purchase( receipt, "c2lnbg==" ) );
			Assert.Equal( ServerResultCode.ERR_PURCHASE_EXISTS, Purchase( receipt, "c2lnbg==" ) );
			Assert.NotEqual( ServerResultCode.SUCCESS, Purchase( receipt.Replace( "GPA.1", "GPA.2" ), "" ) );
			Assert.Equal( 50 + 1 + 1, Me.Coin );	// the product's coin and the event's bonus, once
			Assert.Equal( 52, GameMng.Inst.PlayerInfo.Value.Coin );
		}

		ServerResultCode Purchase( string receipt, string signature )
		{
			ReqApiCoinPurchaseGoogleplay req = (ReqApiCoinPurchaseGoogleplay)NetCommand.REQ_API_COIN_PURCHASE_GOOGLEPLAY.ToRequest();
			req.item_template_id = 901;
			req.quantity = 1;
			req.receipt = WWW.EscapeURL( receipt );
			req.signature = WWW.EscapeURL( signature );
			ServerResultCode code = ServerResultCode.NETWORK_ERROR;
			bool done = false;
			req.ConnectToServer( res => { code = res.ResultCode; done = true; } );
			// A refusal is shown in an error dialog first.
			Assert.True( Until( () => done || GameObject.Find( "Button_Ok" ) != null ) );
			if( !done ) Tap( "Button_Ok" );
			Assert.True( Until( () => done ) );
			return code;
		}
	}
}
