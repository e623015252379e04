using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The hunt: HUNT_START from the hunt entry, the hunt scene, HUNT_END with the cards won, and its resend after a reboot.
	public class HuntTests : GameTestBase
	{

		// A player past the tutorial (its hunt is the real one), logged in again so the client knows it.
		bool Veteran()
		{
			if( !NewPlayer() ) return false;
			Me.TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			return Until( () => done ) && TutorialMng.Inst.IsEnd;
		}

		// The Home footer's Hunt button: HUNT_START, then the hunt scene (or the server's error dialog).
		bool TapHunt()
		{
			if( !Until( () => GameObject.Find( "Button_hunt" ) != null ) ) return false;
			Frames( 60 );
			Tap( "Button_hunt" );
			return Until( () => SceneHunt.SharedInstance != null || GameObject.Find( "Dialog_SystemOk(Clone)" ) != null )
				&& SceneHunt.SharedInstance != null;
		}

		// The stage: a tap on the panel starts it, each zombie is tapped (shot) and each card won tapped away, until the last one falls.
		bool ShootAll()
		{
			if( !Until( () => SceneHunt.SharedInstance.IsGameStart && GameObject.Find( "PanelTouch" ) != null ) ) return false;
			Frames( 30 );
			Tap( "PanelTouch" );
			while( Until( () => AppMng.Inst.NowScene != Define.EScene.eHunt || ( GameObject.Find( "Body" ) != null && SceneHunt.SharedInstance.UIManager.BulletMng.Button.IsShoot ) )
				&& AppMng.Inst.NowScene == Define.EScene.eHunt ) {
				Frames( 40 );
				Tap( "Body" );
				if( Until( () => SceneHunt.SharedInstance.IsCardGet && GameObject.Find( "CardParent" ).GetComponent<UICardAnim>().IsEnd(), 300 ) ) Tap( "CardParent" );
			}
			return Until( () => AppMng.Inst.NowScene == Define.EScene.eHuntResult );
		}

		[Fact]
		public void AHuntWinsTheZombiesCards()
		{
			Assert.True( Veteran() );
			int cards = Me.Cards.Count;
			Assert.True( TapHunt() );
			Assert.True( ShootAll() );
			Assert.Equal( cards + 3, Me.Cards.Count );
			Assert.True( Until( () => GameObject.Find( "Label_CardNum" ) != null ) );
			Assert.Equal( "3", GameObject.Find( "Label_CardNum" ).GetComponent<UILabel>().text );
			Account ash = Server.State.Players.Find( p => p.Name == "Ash" );	// a friend: the share gives it the first card won
			Me.Friends[ash.PlayerId] = new Account.Friend { State = 3 };
			ash.Friends[Me.PlayerId] = new Account.Friend { State = 3 };
			Frames( 60 );
			Tap( "Button_Share" );
			Assert.True( Until( () => GameObject.Find( "Label_ShareName" ).GetComponent<UILabel>().text == "Ash" ) );
			Assert.Equal( 21, ash.Presents[ash.Presents.Count - 1].Type );
			Tap( "Button_OK" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome && GameObject.Find( "Button_hunt" ) != null ) );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eEndTutorial, Me.TutorialCount );
		}

		[Fact]
		public void AHuntForTheTeamsHuntQuestCountsItsZombiesAndTellsTheClear()
		{
			Assert.True( Veteran() );
			Account mate = Server.State.AddAccount( "mate" );
			Server.State.AddPlayer( mate );
			foreach( Account member in new[] { mate, Me } ) {
				member.CampaignId = 1;
				member.CampaignTeam = 2;
				member.CampaignQuests[101] = new Account.CampaignQuest { QuestId = 101, State = 1 };
			}
			mate.CampaignQuests[101].HuntCount = 28;	// of the 30 the quest asks
			bool listed = false;
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( false, ok =>
				ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetQuestList( done => listed = done ) );
			Assert.True( Until( () => listed ) );
			Assert.True( TapHunt() && ShootAll() );
			Assert.Equal( 3, Me.CampaignQuests[101].HuntCount );
			Assert.Equal( 2, Me.CampaignQuests[101].State );	// cleared for the team
			Frames( 60 );
			Tap( "Button_OK" );
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
			Frames( 30 );
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) );
		}

		// The stage's barrel (Tm_hunt_gimmick 1: New York, one barrel, blast range 30): a tap shoots it and its blast kills the zombies.
		[Fact]
		public void AShotBarrelBlowsUpTheZombiesAround()
		{
			Assert.True( Veteran() && TapHunt() );
			Assert.True( Until( () => SceneHunt.SharedInstance.IsGameStart && GameObject.Find( "PanelTouch" ) != null ) );
			Frames( 30 );
			Tap( "PanelTouch" );
			Assert.True( Until( () => Object.FindObjectsOfType<HEnemyBase>().Length == 3 && GameObject.Find( "Barrel_Coli" ) != null
				&& SceneHunt.SharedInstance.UIManager.BulletMng.Button.IsShoot ) );
			Tap( "Barrel_Coli" );
			Assert.Null( Object.FindObjectOfType<Barrel>() );
			Assert.True( Until( () => {
				GameObject card = GameObject.Find( "CardParent" );
				if( card != null && SceneHunt.SharedInstance.IsCardGet && card.GetComponent<UICardAnim>().IsEnd() ) UICamera.Tap( card );
				return AppMng.Inst.NowScene == Define.EScene.eHuntResult; } ) );
			Assert.Equal( 3, Me.LastHunt.GimmickKills );
			Assert.Equal( 3, Me.LastHunt.Cards.Count );
		}

		// The fever gauge (Tm_huntfever_gauge, full at 100) fills at HUNT_END; full, a fever starts: the next hunt deals a
		// top-rarity card among the first three, shows the fever effect and tells the server it was shown (HUNTFEVER_EFFECT).
		// The result shows the gauge going from before to after and the fever starting.
		[Fact]
		public void AFullFeverGaugeStartsAFeverWhoseEffectIsShownOnce()
		{
			Assert.True( Veteran() );
			Me.NormalTicket = 2;
			Me.FeverGauge[1] = 20;
			Assert.True( TapHunt() && ShootAll() );
			Assert.Equal( 100, Me.FeverGauge[1] );	// 20 + 40 a hunt + 20 a card, at most the full 100
			HuntStageInfo stage = GameMng.Inst.HuntInfo.FindHuntStageInfo( 1 );
			Assert.True( stage.Fever.isFill && stage.Fever.isEffect );
			Assert.True( Until( () => GameObject.Find( "Label_Fever" ) != null ) );	// the result: the gauge before and after
			Assert.Equal( "HUNT_FEVER Lv1 20% -> Lv5 100% HUNT_FEVER_START", GameObject.Find( "Label_Fever" ).GetComponent<UILabel>().text );
			Frames( 60 );
			Tap( "Button_OK" );
			Assert.True( TapHunt() );
			Assert.True( GameMng.Inst.HuntInfo.IsURinFirstThree );
			Assert.True( Until( () => Object.FindObjectOfType<HuntFeverEffect>() != null ) );
			Assert.True( Until( () => Me.FeverEffectShown.Contains( 1 ) && !GameMng.Inst.HuntInfo.FindHuntStageInfo( 1 ).Fever.isEffect ) );
			Assert.True( ShootAll() );
			Assert.Equal( 100, Me.FeverGauge[1] );	// no points while the fever runs
		}

		[Fact]
		public void HuntStartUsesATicketAndDealsTheStagesZombies()
		{
			Assert.True( Veteran() );
			Assert.Single( GameMng.Inst.HuntInfo.GetValidFieldInfo().FindAll( f => f.IsUnlock() ) );	// stage 2 opens at level 2
			int tickets = Me.NormalTicket;
			Assert.True( TapHunt() );
			Assert.Equal( tickets - 1, Me.NormalTicket );
			Assert.Equal( tickets - 1, GameMng.Inst.PlayerInfo.Value.HuntTicket );
			Assert.Equal( 3, Me.RunningHunt.Cards.Count );
			Assert.Equal( 1, GameMng.Inst.HuntInfo.Stage );
		}

		// Stage 2 (listed at login) opens at level 2 with a ticket course (Tm_hunt_ticket: one ticket item 18, price the coin shop's row 1): the
		// player picks the field (its fever gauge shown; Cancel closes the list), then the course; without the ticket the client refuses it with its price, with one HUNT_START uses it.
		[Fact]
		public void AFieldAndACourseArePickedAndACourseWithoutItsTicketIsRefused()
		{
			Assert.True( Veteran() );
			Me.Level = 2;
			Me.FeverGauge[1] = 100;	// in a fever for half an hour
			Me.FeverEnd[1] = (ulong)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 1800;
			Me.FeverGauge[2] = 60;
			bool listed = false;
			AccessMng.RequestSynchroPlayerData( ok => ZALDENEXNetAPI.Send( NetCommand.REQ_API_HUNT_GET_LIST.ToRequest(), done => listed = done ) );
			Assert.True( Until( () => listed ) );
			for( int ticket = 0; ticket < 2; ticket++ ) {
				Frames( 60 );
				Tap( "Button_hunt" );
				if( ticket == 0 ) {	// each field shows its fever gauge: level, progress, and when full the fever's time left
					Assert.StartsWith( "HUNT_STAGE_1 3 HUNT_FEVER Lv5 100% HUNT_FEVER_FULL 0:", GameObject.Find( "Button_Field0/Label" ).GetComponent<UILabel>().text );
					Assert.Equal( "HUNT_STAGE_2 3 HUNT_FEVER Lv3 60%", GameObject.Find( "Button_Field1/Label" ).GetComponent<UILabel>().text );
					Tap( "Button_Cancel" );	// the list closes and Home takes taps again
					Tap( "Button_hunt" );
				}
				Tap( "Button_Field1" );
				Assert.Equal( "HUNT_COURSE_7 5", GameObject.Find( "Button_Course1/Label" ).GetComponent<UILabel>().text );
				Tap( "Button_Course1" );
				if( ticket == 0 ) {
					Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );
					Assert.Equal( "HUNT_COURSE_NO_TICKET 5", GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ).GetComponent<UILabel>().text );
					Assert.Null( Me.RunningHunt );
					Frames( 30 );
					Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
					Me.Items.Add( new Account.Item { Index = 90, TemplateId = 18, Count = 1 } );
					bool synced = false;
					AccessMng.RequestSynchroAfterPresent( ok => synced = ok );	// the items too
					Assert.True( Until( () => synced ) );
				}
			}
			Assert.True( Until( () => SceneHunt.SharedInstance != null ) );
			Assert.Equal( 2, Me.RunningHunt.HuntTemplateId );
			Assert.Equal( 7, Me.RunningHunt.Course );
			Assert.Equal( 0, Me.Items.Find( i => i.Index == 90 ).Count );
			Assert.False( GameMng.Inst.HuntInfo.IsNormalHunt );
		}

		[Fact]
		public void WithoutATicketTheHuntDoesNotStart()
		{
			Assert.True( Veteran() );
			Me.NormalTicket = 0;
			bool synced = false;
			AccessMng.RequestSynchroPlayerData( ok => synced = ok );
			Assert.True( Until( () => synced ) );
			Assert.False( TapHunt() );
			Assert.Equal( "HUNT_COURSE_NO_TICKET 5", GameObject.Find( "Dialog_SystemOk(Clone)/Root/scale/Label" ).GetComponent<UILabel>().text );	// refused by the client
			Tap( "Button_Ok" );
			Frames( 30 );
			Assert.Null( Me.RunningHunt );
			Assert.Null( SceneHunt.SharedInstance );
			Assert.Equal( Define.EScene.eHome, AppMng.Inst.NowScene );
		}
	

		// A HUNT_END the server refuses for an app update is kept (HuntControl), the app reboots, and the next boot sends it again.
		[Fact]
		public void AHuntEndRefusedForAnUpdateIsResentAtTheNextBoot()
		{
			Assert.True( Veteran() );
			Assert.True( TapHunt() );
			int cards = Me.Cards.Count;
			object[] boot = Server.Data.BootRow();
			object version = boot[26];	// Tm_version_list android: the app version the server asks for
			boot[26] = System.Convert.ToInt32( version ) + 1;
			ShootAll();
			Assert.True( Until( () => GameObject.Find( "Dialog_SystemOk(Clone)" ) != null ) );	// the refusal is told first
			Frames( 30 );
			Tap( "Dialog_SystemOk(Clone)/Root/scale/Button_Ok" );
			Assert.True( Until( () => HuntControl.Inst != null && AppMng.Inst.NowScene != Define.EScene.eHunt ) );
			Assert.Equal( cards, Me.Cards.Count );
			boot[26] = version;	// the updated app
			Assert.True( Boot() );
			Assert.True( Until( () => HuntControl.Inst == null ) );
			Assert.Null( Me.RunningHunt );
			Assert.Equal( cards + 3, Me.Cards.Count );
		}
	}
}
