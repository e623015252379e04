using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The tutorial's deck stages: from Home's card button the field deck through the hub, the arena deck through the colosseum's party button; the talk, auto-edit, the deck sent and the step taken.
	public class TutorialRouteDeckTests : GameTestBase
	{
		// In the deck edit: the talk, then auto-edit (the arena deck's asks the colosseum type: in the tutorial only the
		// beginners' takes taps), OK, return (which sends the deck).
		static void AutoEditAndSave( bool arena = false )
		{
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneDeckEdit>() != null ) );
			Assert.NotNull( ReadEvent() );
			Tap( "Button_AutoEdit" );
			if( arena )
			{
				Assert.True( Until( () => Enabled( "Btn_Beginner" ) ) && !Enabled( "Btn_Advanced" ) );
				Tap( "Btn_Beginner" );
			}
			Assert.True( Until( () => GameObject.Find( "Ok" ) != null ) );
			Frames( 30 );
			Tap( "Ok" );
			Assert.True( Until( () => GameObject.Find( "UIAutoEdit(Clone)" ) == null ) );
			Tap( "_ButtonReturn" );
		}

		static int[] Cards( int[] deck ) { return System.Array.FindAll( deck, id => id != Account.NO_CARD ); }

		[Fact]
		public void TheFieldDeckIsBuiltAtTheHubAndTheBattleWithOliverOpens()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eHunt2Complete ) );
			int[] arena = (int[])Me.Decks[1].Clone();
			Assert.True( Until( () => Enabled( "Button_deadman" ) ) );
			Assert.False( Enabled( "Button_hunt" ) );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Deck" ) != null ) );
			Frames( 30 );
			Assert.False( Enabled( "Button_Merge" ) );
			Tap( "Button_Deck" );
			AutoEditAndSave();
			Assert.True( AtHome() );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eDeckFieldComplete, Me.TutorialCount );
			Assert.NotEmpty( Cards( Me.Decks[0] ) );
			Assert.Equal( GameMng.Inst.PlayerInfo.Deck.FieldDeck.GetCardIDAry(), Cards( Me.Decks[0] ) );
			Assert.Equal( arena, Me.Decks[1] );
			Assert.True( Until( () => Enabled( "Button_hunt" ) ) );
			Assert.False( Enabled( "Button_deadman" ) );
		}

		[Fact]
		public void AfterTheQuestTheArenaDeckIsBuiltInTheColosseumAndItsLeagueOpens()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eQuestComplete ) );
			Assert.True( Until( () => Enabled( "Button_colosseum" ) ) );
			Assert.False( Enabled( "Button_deadman" ) );
			Assert.False( Enabled( "Button_bar" ) );
			int[] field = (int[])Me.Decks[0].Clone(), arena = (int[])Me.Decks[1].Clone();
			Tap( "Button_colosseum" );
			Assert.True( Until( () => GameObject.Find( "Button_Party" ) != null && GameObject.Find( "League0000/Button_Nyujo" ) != null ) );
			Frames( 30 );
			Assert.True( Enabled( "Button_Party" ) );
			Assert.False( Enabled( "Button_Rule" ) );
			Assert.False( Enabled( "League0000/Button_Nyujo" ) );
			Tap( "Button_Party" );
			AutoEditAndSave( true );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eColosseum && Me.TutorialCount == (int)TutorialDefine.ETutorialRivision.eDeckAreanaComplete ) );
			Assert.NotEmpty( Cards( Me.Decks[1] ) );
			Assert.NotEqual( arena, Me.Decks[1] );
			Assert.Equal( GameMng.Inst.PlayerInfo.Deck.GetDeckByType( PlayerDeckInfo.EDeckType.eArena ).GetCardIDAry(), Cards( Me.Decks[1] ) );
			Assert.Equal( field, Me.Decks[0] );
			Assert.Equal( "Pick the beginners' league to enter.", ReadEvent() );
			Assert.True( Enabled( "League0000/Button_Nyujo" ) );	// the league and its battles: TutorialRouteBattleTests
		}
	}
}
