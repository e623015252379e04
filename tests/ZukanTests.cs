/*
 * Tests the card collection by seeding cards into the account with Own. The tests then either walk
 * the UI from Home or call GoToZukan directly. They check the collection's state steps (index,
 * card list, detail), page completion, and the page bonus that lands in the present box only once.
 * Text, Settled and the local AtHome wrap the lookups and waits that the taps depend on.
 */
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The card collection (zukan): from the card hub's Zukan mode to the index, a page, a card's detail and back.
	public class ZukanTests : GameTestBase
	{
		/// <summary>
		/// If the path is not found, GameObject.Find returns null and the call throws, which fails
		/// the test.
		/// </summary>
		static string Text( string path ) { return GameObject.Find( path ).GetComponent<UILabel>().text; }

		/// <summary>
		/// Waits for a current scene and for MCUIManager's input lock to lift, so that the next tap
		/// is not dropped.
		/// </summary>
		static bool Settled() { return Until( () => GameMng.Inst.Scene != null && !MCUIManager.SharedInstance.LockInput ); }

		/// <summary>
		/// Hides the base AtHome. It also waits for the footer to exist with no move pending, then
		/// gives 30 frames before returning the wait's result.
		/// </summary>
		static new bool AtHome()
		{
			bool home = Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck() );
			Frames( 30 );
			return home;
		}

		void Own( int templateId )
		{
			// NextIndex is post-incremented, so each seeded card takes a fresh index and the
			// counter stays ahead of it.
			Me.Cards.Add( new Account.Card { Index = Me.NextIndex++, TemplateId = templateId, Level = 1, LevelMax = 30, Abilities = new int[3], RegisterDate = 1 } );
		}

		// A player past the tutorial opens the collection from Home's Deadman button and the hub's Zukan mode.
		App.SceneZukan OpenFromHome( params int[] cards )
		{
			Assert.True( NewPlayer() );
			foreach( int card in cards ) Own( card );
			// The count and the seeded cards are synchronised before Home is awaited; done becomes
			// true only on a successful sync.
			Me.TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) && AtHome() );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) && Settled() );
			Tap( "Button_Zukan" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<App.SceneZukan>() != null ) );
			return GameMng.Inst.ThisScene<App.SceneZukan>();
		}

		[Fact]
		public void CompletedPagePlaysItsDirectionThenIndexPageDetailAndBack()
		{
			App.SceneZukan zukan = OpenFromHome( 204 );	// the only card of page 1
			// The first look at the completed page shows its completion, then the index; the bonus went to the box.
			Assert.True( Until( () => GameObject.Find( "UI/CompleteEffect" ) != null ) );
			// While the completion effect plays, the state is still eCardList; it moves to eIndex
			// only after the input lock object is gone.
			Assert.Equal( ZukanDefine.ECollectState.eCardList, zukan.GetCurrentState() );
			Assert.True( Until( () => GameObject.Find( "UI/InputLock" ) == null && zukan.GetCurrentState() == ZukanDefine.ECollectState.eIndex ) );
			Assert.Equal( "1/4", Text( "IndexPanel00/Label_Count" ) );
			Assert.Single( Me.Presents );
			// The single present's first extra entry must match this array exactly.
			Assert.Equal( new int[] { 2, 1, 2 }, Me.PresentExtras[Me.Presents[0].Index].Entries[0] );

			Tap( "IndexPanel00" );
			Assert.Equal( ZukanDefine.ECollectState.eCardList, zukan.GetCurrentState() );
			Assert.True( Until( () => Text( "UI/List/Label_Page01" ) == "1" && Text( "UI/List/Label_Complete" ) == "3" ) );
			Assert.Equal( "NO.0000c9", Text( "PagePanel00/Card01/CardNumberLabel" ) );	// not collected: number and silhouette

			Tap( "PagePanel01/Card01" );
			Assert.Equal( ZukanDefine.ECollectState.eDetail, zukan.GetCurrentState() );
			Assert.Equal( "NO.0000cc", Text( "UI/Detail/m_NumberLabel" ) );

			// Each return steps back one state: detail to list, list to index, then index out to
			// the card hub scene.
			Tap( "_ButtonReturn" );
			Assert.Equal( ZukanDefine.ECollectState.eCardList, zukan.GetCurrentState() );
			Tap( "_ButtonReturn" );
			Assert.Equal( ZukanDefine.ECollectState.eIndex, zukan.GetCurrentState() );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
		}

		[Fact]
		public void PageBonusIsGivenOnceAndOnlyForACompletePage()
		{
			Assert.True( NewPlayer() );
			Own( 201 );
			Own( 202 );
			bool ok = false;
			// Loads the collection without the UI; the callback reports success.
			App.SceneZukan.GoToZukan( s => ok = s );
			Assert.True( Until( () => ok ) );
			PlayerCollectionInfo collection = GameMng.Inst.PlayerInfo.Collection;
			Assert.Equal( 2, collection.GetPageNum() );
			Assert.Equal( 2, collection.CollectionNum );
			// With only two cards of page 0 owned, the page is incomplete, no page is listed and
			// no present is sent.
			Assert.False( collection.GetPage( 0 ).IsComplete );
			Assert.Empty( collection.GetCompletePage() );
			Assert.Empty( Me.Presents );

			Own( 203 );
			ok = false;
			App.SceneZukan.GoToZukan( s => ok = s );
			Assert.True( Until( () => ok ) );
			// The third card completes page 0, which is flagged as first completed, listed once,
			// and rewarded with one present.
			Assert.True( collection.GetPage( 0 ).IsComplete && collection.GetPage( 0 ).FirstComplete );
			Assert.Equal( new int[] { 0 }, collection.GetCompletePage() );
			Assert.Single( Me.Presents );

			ok = false;
			App.SceneZukan.GoToZukan( s => ok = s );
			Assert.True( Until( () => ok ) );
			// On a later load the bonus is marked issued and FirstComplete clears, so the page is
			// not listed again and no second present arrives.
			Assert.True( collection.GetPage( 0 ).BonusIssued && !collection.GetPage( 0 ).FirstComplete );
			Assert.Empty( collection.GetCompletePage() );
			Assert.Single( Me.Presents );
		}

		[Fact]
		public void BackInTheDetailFirstClosesThePhotoFrame()
		{
			// With no seeded cards, the detail is opened on an uncollected card.
			App.SceneZukan zukan = OpenFromHome();
			Assert.True( Settled() );
			Tap( "IndexPanel00" );
			Tap( "PagePanel00/Card02" );
			Assert.Equal( ZukanDefine.ECollectState.eDetail, zukan.GetCurrentState() );
			Tap( "UI/Detail/m_CardSprite" );
			// Tapping the card sprite opens the photo frame; the 60 frames let it finish opening
			// before Return is tapped.
			PhotoFrame frame = UnityEngine.Object.FindObjectOfType<PhotoFrame>();
			Assert.True( frame.isDisp() );
			Frames( 60 );
			Tap( "_ButtonReturn" );
			// The first Return only closes the frame and the state stays eDetail; the second
			// Return leaves the detail.
			Assert.True( Until( () => !frame.isDisp() ) );
			Assert.Equal( ZukanDefine.ECollectState.eDetail, zukan.GetCurrentState() );
			Tap( "_ButtonReturn" );
			Assert.Equal( ZukanDefine.ECollectState.eCardList, zukan.GetCurrentState() );
		}
	}
}
