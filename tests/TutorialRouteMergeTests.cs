using System;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The tutorial's merge and boost (drinks) stages: Home's Deadman, the hub's merge button, the merge screen's own tutorial.
	public class TutorialRouteMergeTests : GameTestBase
	{
		const int TWO_STAR = 106;	// the merge screen's tutorial offers its buttons only for a card above one star

		// From Home through the hub's merge button into the merge screen; its first talk is read and the two-star card focused.
		MergeCardDeck ToMergeScreen()
		{
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect && GameObject.Find( "Button_Merge" ) != null ) );
			Tap( "Button_Merge" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneZombieMergeEmpower>() != null ) );
			Assert.NotNull( ReadEvent() );
			MergeCardDeck deck = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>().GetMergeCardDeck();
			for( int i = 0; i < 10 && deck.MergeBase.BaseCardID != TWO_STAR; i++ ) Tap( "Button_Left" );
			return deck;
		}

		[Fact]
		public void MergeStageMergesThreeSacrificesAndTakesTheStep()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eAreanaComplete ) );
			MergeCardDeck deck = ToMergeScreen();
			int baseId = deck.MergeBase.UniqueCardID;
			Assert.True( Enabled( "Button_Mix" ) );
			Assert.False( Enabled( "Button_Empower" ) );
			Tap( "Button_Mix" );
			Assert.NotNull( ReadEvent() );
			Tap( "MultiSelect/Button" );
			Frames( 30 );
			Tap( "Card02" );
			for( int i = 0; i < 2; i++ ) { Tap( "Button_Right" ); Frames( 30 ); Tap( "Card02" ); }
			Assert.Equal( 3, deck.GetSelectListLength() );
			Tap( "Button_SelectOK" );
			Tap( "Button_SelectOK" );
			Assert.False( Enabled( "Button_MergeOK" ) );	// until the talk is read
			Assert.NotNull( ReadEvent() );
			Tap( "Button_MergeOK" );
			Assert.True( Until( () => Me.TutorialCount == (int)TutorialDefine.ETutorialRivision.eMergeComplete ) );
			Assert.Equal( 6, Me.Cards.Count );
			Assert.True( Me.FindCard( baseId ).Level > 1 );
			Tap( "_ButtonReturn" );
			Assert.True( AtHome() );
			Assert.Equal( (int)TutorialDefine.ETutorialEvent.eBeforeCocktail, TutorialMng.Inst.GetDone() );
			Assert.True( Enabled( "Button_deadman" ) );
			Assert.False( Enabled( "Button_hunt" ) );
		}

		[Fact]
		public void BoostStageGivesADrinkAndTakesTheStep()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eMergeComplete ) );
			MergeCardDeck deck = ToMergeScreen();
			int baseId = deck.MergeBase.UniqueCardID;
			Assert.True( Enabled( "Button_Empower" ) );
			Assert.False( Enabled( "Button_Mix" ) );
			Tap( "Button_Empower" );
			Assert.NotNull( ReadEvent() );
			Tap( "11" );
			Tap( "Button_Add" );
			Assert.False( Enabled( "Button_Cancel" ) );
			Tap( "Button_OK" );
			Assert.True( Until( () => Me.TutorialCount == (int)TutorialDefine.ETutorialRivision.eBoostComplete ) );
			Assert.NotNull( ReadEvent() );
			Assert.Equal( 2, Me.Items.Find( i => i.TemplateId == 11 ).Count );
			Assert.True( Me.GrowthOf( baseId ).Ext[0] > 0 );
			Tap( "_ButtonReturn" );		// the drinks close, then the screen
			Tap( "_ButtonReturn" );
			Assert.True( AtHome() );
			Assert.True( Enabled( "Button_hunt" ) );
			Assert.False( Enabled( "Button_deadman" ) );
		}
	}
}
