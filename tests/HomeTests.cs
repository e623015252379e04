using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXHost;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The Home hub (footer, shortcuts, ticker) and, on the way there, the login bonus and the login campaign.
	public class HomeTests : GameTestBase
	{
		// The same device starting again; the player is past the tutorial.
		bool Restart()
		{
			Me.TutorialCount = 12;
			Engine.Reset();
			FirstScene.RegisterLevels();
			FirstScene.Build();
			if( !Boot() ) return false;
			Tap( "Button_Start" );
			return true;
		}

		// Past the tutorial without a new login: the player resynced on Home.
		bool Veteran()
		{
			if( !NewPlayer() || !AtHome() ) return false;
			Me.TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			return Until( () => done ) && Until( () => Enabled( "Button_deadman" ) );
		}

		// The reward's talk: a tap on each line until the stage closes; the last line is kept.
		string m_Said;
		bool ReadTalk()
		{
			if( !Until( () => EventStage.Inst != null && EventStage.Inst.Mes.Length > 0 ) ) return false;
			while( EventStage.Inst != null && EventStage.Inst.isOpen )
			{
				m_Said = EventStage.Inst.Mes;
				Tap( EventStage.Inst.gameObject.name );
				Frames( 2 );
			}
			return true;
		}

		static bool Stamped( string calendar, int day )
		{
			return GameObject.Find( calendar + "/CalenderPoint" + ( day - 1 ).ToString( "00" ) + "/TUI_LoginCalendar(Clone)/Stamp" ) != null;
		}

		[Fact]
		public void FirstLoginOfTheDayStampsTheCalendarGivesTheRewardsThenHome()
		{
			Assert.True( NewPlayer() );
			Assert.True( Restart() );
			Assert.True( Until( () => Title.Step == SceneTitle.EStep.eLoginBonus && Title.SubStep == 3 ) );
			Assert.False( Enabled( "Button_Present" ) );
			Assert.True( ReadTalk() );
			Assert.True( Stamped( "TUILoginBonus/_Calendar", 1 ) );
			Assert.False( Stamped( "TUILoginBonus/_Calendar", 2 ) );
			Assert.Equal( "LOGIN_EVENT_02_00", m_Said );	// day 1: an item (the medicine)
			Assert.True( Until( () => Enabled( "Button_Present" ) ) );
			Tap( "Button_Present" );
			// The month's bonus card (day 7's) is shown, then a tap goes on to the login campaign.
			Assert.True( Until( () => Title.SubStep == 4 ) );
			Assert.True( GameObject.Find( "_BonusCard/card" ).GetComponent<UISprite>().enabled );
			Tap( "Sprite_BG" );
			Assert.True( Until( () => Title.Step == SceneTitle.EStep.eLoginCampaign && Title.SubStep == 3 ) );
			Assert.True( ReadTalk() );
			Assert.Equal( "LOGIN_EVENT_100", m_Said );
			Assert.True( Until( () => Enabled( "Sprite_BG" ) ) );
			Tap( "Sprite_BG" );
			Assert.True( AtHome() );

			// Both rewards wait in the present box; the shortcut counts them.
			Assert.Equal( 2, Me.Presents.Count );
			Assert.Equal( new[] { 1, 1, 1, 0 }, Me.Presents[0].Values );
			Assert.Equal( 1, Me.CampaignDays[1] );
			Assert.Equal( 2, GameMng.Inst.PlayerInfo.PresentCount );
			Assert.Equal( "2", GameObject.Find( "Button_Present" ).GetComponentInChildren<UILabel>().text );
		}

		[Fact]
		public void TheSecondLoginOfTheDayGoesStraightHome()
		{
			Assert.True( NewPlayer() );
			Me.LoginBonusDay = Me.LoginCampaignDay = Me.LastLoginDay;
			Assert.True( Restart() );
			Assert.True( AtHome() );
			Assert.Empty( Me.Presents );
			Assert.Equal( 0, GameMng.Inst.PlayerInfo.PresentCount );
		}

		[Fact]
		public void TheSeventhDayStampsTheDaysBeforeAndGivesTheCard()
		{
			Assert.True( NewPlayer() );
			Me.LastLoginDay = -1;
			Me.LoginDays = 6;
			Assert.True( Restart() );
			Assert.True( ReadTalk() );
			Assert.True( Stamped( "TUILoginBonus/_Calendar", 6 ) );
			Assert.True( Stamped( "TUILoginBonus/_Calendar", 7 ) );
			Assert.Equal( "LOGIN_EVENT_01", m_Said );	// a card
			Assert.Equal( 101, GameMng.Inst.PlayerInfo.Present.GetLoginCardTemplateID() );
			Assert.Equal( 7, GameMng.Inst.PlayerInfo.Present.GetLoginBonusDay() );
		}

		[Fact]
		public void NewPlayerLandsOnHomeWithTheFooterTheShortcutsAndTheTicker()
		{
			Account other = Server.State.AddAccount( "other" );
			other.Name = "Neighbour";
			Server.State.AddPlayer( other );
			Assert.True( NewPlayer() );
			Assert.True( AtHome() );
			Assert.Equal( Define.EScene.eHome, AppMng.Inst.NowScene );
			// In the tutorial only the hunt is open; no login bonus was given.
			Assert.True( Enabled( "Button_hunt" ) );
			Assert.False( Enabled( "Button_deadman" ) );
			Assert.Empty( Me.Presents );
			Assert.True( Until( () => GameObject.Find( "m_Ticker/_RootObj/Label_1" ) != null ) );
			Assert.Equal( "LoginBonus", GameObject.Find( "m_Ticker/_RootObj/Label_0" ).GetComponent<UILabel>().text );
			Assert.StartsWith( "Neighbour ", GameObject.Find( "m_Ticker/_RootObj/Label_1" ).GetComponent<UILabel>().text );
			// The server's sign board is fetched and shows its banner.
			Assert.True( Until( () => GameObject.Find( "SignBoard/SignBoard(Clone)" ) != null
				&& GameObject.Find( "SignBoard/SignBoard(Clone)" ).GetComponent<LoadEventBillbord>().isTextureSetted ) );
		}

		[Fact]
		public void FooterButtonsLeadToTheirScreens()
		{
			Assert.True( Veteran() );
			Tap( "Button_bar" );
			Assert.NotNull( GameObject.Find( "UIQuestBoard(Clone)" ) );
			Tap( "Button_deadman" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eZombieSelect ) );
		}

		[Fact]
		public void TapsWhileTheFooterSlidesAreIgnored()
		{
			Assert.True( Veteran() );
			UIFooter.TryHide();
			Tap( "Button_deadman" );
			Frames( 30 );
			Assert.Equal( Define.EScene.eHome, AppMng.Inst.NowScene );
		}
	}
}
