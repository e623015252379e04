/*
 * Drives the tutorial's two battle stages through the UI. Each test starts from a player placed at
 * a given revision, taps Home's open button, and lets the battle play itself out. It then checks
 * the result labels, the account's TutorialCount after the step, and which Home buttons the new
 * step opens and closes.
 */
using UnityEngine;
using Xunit;
using ZALDENEX;

namespace ZALDENEXTests
{
	// The tutorial's battles: the field battle against Oliver, then the arena's three scripted battles.
	public class TutorialRouteBattleTests : GameTestBase
	{
		[Fact]
		public void OliverIsFoughtFromTheHuntButton()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eDeckFieldComplete ) );
			Assert.True( Until( () => Enabled( "Button_hunt" ) ) );
			Tap( "Button_hunt" );
			// No taps are needed during the battle; the test waits only for Button_Next and then
			// reads the result labels.
			Assert.True( Until( () => GameObject.Find( "Button_Next" ) != null ) );
			SceneCardBattle battle = GameMng.Inst.ThisScene<SceneCardBattle>();
			// The battle must have produced more than two events, so a battle that opened and
			// closed with almost nothing in it fails here.
			Assert.True( battle.Events.Count > 2 );
			Assert.Equal( "CARDBATTLE_RESULT_WIN", GameObject.Find( "Label_Result" ).GetComponent<UILabel>().text );
			Assert.Equal( "TUTORIAL_RIVAL_OLIVER", GameObject.Find( "Label_Player2" ).GetComponent<UILabel>().text );
			Tap( "Button_Next" );
			Assert.True( AtHome() );
			// Equal, not Until: by the time Home has settled, the step sent by tapping Next has
			// already raised the count.
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eVsOliverComplete, Me.TutorialCount );
			Assert.True( Until( () => Enabled( "Button_bar" ) ) );
			Assert.False( Enabled( "Button_hunt" ) );
		}

		[Fact]
		public void TheArenaTutorialIsThreeScriptedBattles()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eDeckAreanaComplete ) );
			Assert.True( Until( () => Enabled( "Button_colosseum" ) ) );
			Tap( "Button_colosseum" );
			Assert.Equal( "Pick the beginners' league to enter.", ReadEvent() );
			Tap( "League0000/Button_Nyujo" );
			Assert.Equal( "Choose a rival and fight. Three battles today.", ReadEvent() );
			Assert.Equal( "TUTORIAL_RIVAL_00", GameObject.Find( "r_00000/Label_Name" ).GetComponent<UILabel>().text );
			for( int i = 0; i < TutorialDefine.COL_BATTLE_COUNT; i++ )
			{
				// Rows are named "r_0000" plus the index, so i = 2 gives "r_00002/Button_Battle".
				Tap( "r_0000" + i + "/Button_Battle" );
				Assert.True( Until( () => GameObject.Find( "Button_Next" ) != null ) );
				Tap( "Button_Next" );
				// Before the next tap, the loop waits to be back in the colosseum with the first
				// row's button rebuilt.
				Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eColosseum && GameObject.Find( "r_00000/Button_Battle" ) != null ) );
			}
			Assert.Equal( "Three wins. The arena is yours now.", ReadEvent() );
			// This uses Until because the closing talk can appear before the step request has
			// raised the count.
			Assert.True( Until( () => Me.TutorialCount == (int)TutorialDefine.ETutorialRivision.eAreanaComplete ) );
			Tap( "_ButtonReturn" );
			Assert.True( AtHome() );
			Assert.True( Until( () => Enabled( "Button_deadman" ) ) );
			Assert.False( Enabled( "Button_colosseum" ) );
		}
	}
}
