using UnityEngine;
using Xunit;
using ZALDENEX;

namespace ZALDENEXTests
{
	// The tutorial's hunts and its prologue, tapped from Home: the fixed hunt (revision 0), the second hunt (1) and the prologue with the avatar select (11).
	public class TutorialRouteHuntTests : GameTestBase
	{
		int m_Talks, m_Popups;

		// Reads the talks on screen (one after another) to their end: a line types out, a tap shows it all, the next goes on.
		void ReadTalk()
		{
			string line = null;
			while( EventStage.Inst != null && EventStage.Inst.isOpen ) {
				if( EventStage.Inst.Mes != line ) m_Talks++;	// a line a talk
				line = EventStage.Inst.Mes;
				Tap( EventStage.Inst.gameObject.name );
				Frames( 2 );
			}
		}

		// The hunt from its first frame to the result: the talks and popups read, the panel tapped, each zombie shot and its card tapped away.
		bool PlayHunt()
		{
			if( !Until( () => SceneHunt.SharedInstance != null ) ) return false;
			for( int i = 0; i < 200 && AppMng.Inst.NowScene == Define.EScene.eHunt; i++ ) {
				Until( () => AppMng.Inst.NowScene != Define.EScene.eHunt || ( EventStage.Inst != null && EventStage.Inst.isOpen ) || UITutorial.ExistsPopup
					|| ( SceneHunt.SharedInstance.IsGameStart && GameObject.Find( "PanelTouch" ) != null )
					|| ( SceneHunt.SharedInstance.IsCardGet && GameObject.Find( "CardParent" ) != null && GameObject.Find( "CardParent" ).GetComponent<UICardAnim>().IsEnd() )
					|| ( GameObject.Find( "Body" ) != null && SceneHunt.SharedInstance.UIManager.BulletMng.Button.IsShoot ), 600 );
				if( AppMng.Inst.NowScene != Define.EScene.eHunt ) break;
				if( EventStage.Inst != null && EventStage.Inst.isOpen ) ReadTalk();
				else if( UITutorial.ExistsPopup ) { m_Popups++; Tap( "Button_TutorialOK" ); }
				else if( SceneHunt.SharedInstance.IsGameStart && GameObject.Find( "PanelTouch" ) != null ) Tap( "PanelTouch" );
				else if( SceneHunt.SharedInstance.IsCardGet ) Tap( "CardParent" );
				else { Frames( 40 ); if( GameObject.Find( "Body" ) != null ) Tap( "Body" ); }
				Frames( 2 );
			}
			return Until( () => AppMng.Inst.NowScene == Define.EScene.eHuntResult && GameObject.Find( "Button_OK" ) != null );
		}

		[Fact]
		public void TheFirstHuntIsTheFixedTutorialHuntAndItsResultTakesTheStep()
		{
			Assert.True( NewPlayer() && AtHome() );
			Assert.Equal( 0, Me.TutorialCount );
			int cards = Me.Cards.Count;
			Tap( "Button_hunt" );
			Assert.True( PlayHunt() );
			Assert.Null( Me.RunningHunt );
			Assert.Equal( cards, Me.Cards.Count );
			Assert.Equal( 3, m_Talks );		// the start, the panel and the first kill (0xE000..0xE002)
			Assert.Equal( 1, m_Popups );	// how to play
			Assert.Empty( Me.Presents );
			Frames( 30 );
			Tap( "Button_OK" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eHunt1Complete, Me.TutorialCount );
			Assert.Equal( (int)TutorialDefine.ETutorialEvent.Hunt2Prologue, TutorialMng.Inst.GetDone() );
			Assert.True( Until( () => Enabled( "Button_hunt" ) ) );
			Assert.False( Enabled( "Button_deadman" ) );
			// The step also took the login campaign and bonus the title skipped in the tutorial.
			Assert.NotEmpty( Me.Presents );
		}

		[Fact]
		public void TheSecondHuntIsANormalHuntAndOpensTheCardButton()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eHunt1Complete ) );
			Assert.True( Enabled( "Button_hunt" ) );
			int cards = Me.Cards.Count;
			Tap( "Button_hunt" );
			Assert.True( PlayHunt() );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eHunt2Complete, Me.TutorialCount );
			Assert.Equal( cards + 3, Me.Cards.Count );
			Assert.Equal( 0, m_Talks );
			Frames( 30 );
			Tap( "Button_OK" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			Assert.Equal( (int)TutorialDefine.ETutorialEvent.eBeforeFieldDeck, TutorialMng.Inst.GetDone() );
			Assert.True( Until( () => Enabled( "Button_deadman" ) ) );
			Assert.False( Enabled( "Button_hunt" ) );
		}

		[Fact]
		public void ThePrologueEndsTheTutorialAtTheAvatarSelect()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eBoostComplete ) );
			Assert.True( Enabled( "Button_hunt" ) );
			Assert.False( Enabled( "Button_colosseum" ) );
			Tap( "Button_hunt" );
			Assert.True( Until( () => EventStage.Inst != null && EventStage.Inst.isOpen && EventStage.Inst.Mes.Length > 0 ) );
			Assert.Equal( "You have come a long way since the pod.", EventStage.Inst.Mes );	// talk 1: talk 0 closed the boost
			ReadTalk();
			Assert.Equal( 3, m_Talks );		// ePrologue1..3
			Assert.Equal( (int)TutorialDefine.ETutorialEvent.eEndPrologue, TutorialMng.Inst.GetDone() );
			Assert.True( Until( () => GameMng.Inst.ThisScene<CharSelect>() != null && EventStage.Inst != null && EventStage.Inst.isOpen ) );
			Assert.False( Enabled( "_ButtonReturn" ) );
			Assert.True( Until( () => EventStage.Inst.Mes.Length > 0 ) );
			Assert.Equal( "Before you go, choose your face.", EventStage.Inst.Mes );
			ReadTalk();
			Assert.Equal( 4, m_Talks );
			Assert.True( Until( () => Me.TutorialCount == (int)TutorialDefine.ETutorialRivision.eEndTutorial && Enabled( "_ButtonReturn" ) ) );
			Assert.True( TutorialMng.Inst.IsEnd );
			Tap( "_ButtonReturn" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			foreach( string button in new[] { "Button_hunt", "Button_colosseum", "Button_bar", "Button_deadman", "Button_Campaign", "Button_access" } )
				Assert.True( Until( () => Enabled( button ) ), button );
		}
	}
}
