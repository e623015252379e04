using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The campaign (team event): a player past the tutorial opens it from the Home footer and is taken into the other
	// players' team; reads its quests, log, team and rewards; a cleared mission counts for the mission quest, whose reward
	// reaches the present box; the campaign's completion is shown once with its congratulations.
	public class CampaignTests : GameTestBase
	{
		const int HUNT_QUEST = 101, MISSION_QUEST = 102;

		static string Text( string path )
		{
			return GameObject.Find( path ).GetComponent<UILabel>().text;
		}

		// A player past the tutorial (the footer is locked in it), back at Home.
		bool Veteran()
		{
			if( !NewPlayer() || !Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) ) return false;
			Me.TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			if( !Until( () => done ) ) return false;
			AppMng.Inst.SetNextScene( Define.EScene.eHome );
			Frames( 5 );
			return Until( () => AppMng.Inst.NowScene == Define.EScene.eHome && GameObject.Find( "Button_Campaign" ) != null );
		}

		static bool OpenFromFooter()
		{
			Frames( 30 );
			Tap( "Button_Campaign" );
			return Until( () => AppMng.Inst.NowScene == Define.EScene.eCampaign && GameObject.Find( "exec_No00000065" ) != null );
		}

		static bool BackHome()
		{
			Tap( "_ButtonReturn" );
			if( !AtHome() ) return false;
			Frames( 30 );
			return true;
		}

		[Fact]
		public void PlayerPastTheTutorialIsTakenIntoTheOtherPlayersTeamAndReadsQuestsLogAndTeam()
		{
			Assert.True( Veteran() );
			Assert.Equal( 0, Me.CampaignId );	// the login's ask, in the tutorial, took no part
			Assert.True( OpenFromFooter() );

			Assert.Equal( Server.State.FindAccount( "other-Ash" ).CampaignTeam, GameMng.Inst.PlayerInfo.Campaign.TeamIndex );
			Assert.Equal( "Clear the Mall", Text( "exec_No00000065/Label_Lank" ) );
			Assert.Equal( "18/30", Text( "exec_No00000065/label_Tassei" ) );	// Ash's 12 and Rook's 6 (server.json)
			Assert.Equal( "3", Text( "exec_No00000065/label_Sanka" ) );		// they and the player started it
			Assert.Equal( "2", Text( "QuestNumNew/Label_QuestNumTotal" ) );
			Assert.Equal( 3, GameMng.Inst.PlayerInfo.Campaign.Activity.GetLogCnt() );

			Tap( "Button_TeamInfor" );
			Assert.True( Until( () => GameObject.Find( "Campaign_Team_Info(Clone)" ) != null ) );
			Assert.Null( GameObject.Find( "Campaign_Newest_Quest_List(Clone)" ) );
			Assert.Equal( 4, GameMng.Inst.PlayerInfo.Campaign.GetTeamMemberInfoAll().Length );
			Assert.Equal( "12", Text( "Team_List/Grid/TeamPanel(Clone)/label＿Tassei" ) );
			Tap( "Campaign_Team_Info(Clone)/Button_Close" );
			Tap( "Button_CampaignDetails" );
			Assert.True( Until( () => GameObject.Find( "UIWebView(Clone)" ) != null ) );
		}

		[Fact]
		public void QuestInfoShowsTheRewardsOfEachRank()
		{
			Assert.True( Veteran() );
			Assert.True( OpenFromFooter() );
			Tap( "exec_No00000065" );
			Assert.True( Until( () => GameObject.Find( "Campaign_Quest_Info(Clone)" ) != null ) );
			Assert.Equal( "x3", Text( "Campaign_Quest_Info(Clone)/Label_rewrdA1_No" ) );
			Assert.Equal( "---", Text( "Campaign_Quest_Info(Clone)/Label_rewrdD2" ) );
		}

		[Fact]
		public void ClearedMissionCountsForTheMissionQuestAndItsRankedRewardIsReceivedFromThePresentBox()
		{
			// A team (the fourth) that did more for the mission quest: the player's team ranks second (B).
			Account rival = Server.State.AddAccount( "rival" );
			Server.State.AddPlayer( rival );
			rival.CampaignId = 1;
			rival.CampaignTeam = 4;
			rival.CampaignQuests[MISSION_QUEST] = new Account.CampaignQuest { QuestId = MISSION_QUEST, State = 1, MissionCount = 5 };
			Assert.True( Veteran() );
			Assert.True( OpenFromFooter() && BackHome() );
			Me.CampaignQuests[HUNT_QUEST].State = 3;	// the hunt quest done before: the mission's clear completes the campaign

			// The bar's quest: its mission walked to the clearing room (one room entered).
			Tap( "Button_bar" );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			while( GameObject.Find( "Button_DoorR" ) == null )
			{
				Account.Mission m = Me.CurrentMission;
				int at = m.Floor * 100 + m.Hex;
				Tap( "Button_Walk" );
				Assert.True( Until( () => m.Floor * 100 + m.Hex != at && GameMng.Inst.MissionInfo.FloorMng.CurrentFloor.HexIndex == m.Hex
					&& ( GameObject.Find( "Button_Walk" ) != null || GameObject.Find( "Button_DoorR" ) != null ) ) );
			}
			Tap( "Button_DoorR" );
			Assert.NotNull( ReadEvent() );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			Assert.Equal( 1, Me.CampaignQuests[MISSION_QUEST].MissionCount );
			Assert.Equal( 2, Me.CampaignQuests[MISSION_QUEST].State );	// Vera's 2 and the player's 1: cleared

			// The next quest list hands the rank B reward over once: a present of one medicine. The completed list plays the
			// congratulations the first time only (then marks it read), and shows the complete mark.
			int presents = Me.Presents.Count;
			Frames( 30 );
			Tap( "Button_Campaign" );
			Assert.True( Until( () => Me.CampaignCompleteRead ) );
			Assert.NotNull( GameObject.Find( "Campaign_Newest_Quest_List(Clone)/Congratulations" ) );
			Assert.True( BackHome() );
			Assert.Equal( 3, Me.CampaignQuests[MISSION_QUEST].State );
			Frames( 30 );
			Tap( "Button_Campaign" );
			Assert.True( Until( () => GameObject.Find( "Complete/Comprate" ) != null ) );
			Assert.Null( GameObject.Find( "Campaign_Newest_Quest_List(Clone)/Congratulations" ) );
			Assert.True( GameObject.Find( "Complete/Comprate" ).GetComponent<UISprite>().enabled && BackHome() );
			Assert.Equal( presents + 1, Me.Presents.Count );
			int medicine = Me.Items.Find( i => i.TemplateId == 1 ).Count;
			Tap( "Button_access" );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneAzito>() != null && Text( "UI/Label_Present" ) == ( presents + 1 ).ToString() ) );
			Tap( "Button_Receive" );
			Assert.True( Until( () => Text( "UI/Label_Present" ) == "0" ) );
			Assert.Equal( medicine + 1, Me.Items.Find( i => i.TemplateId == 1 ).Count );
		}

		[Fact]
		public void PlayerIsSentBackHomeWhenNoCampaignIsOpen()
		{
			( (object[])Server.Data.Rows( "Tm_campaign" )[0] )[3] = 1700000001L;	// ended long ago
			Assert.True( Veteran() );
			Frames( 30 );
			Tap( "Button_Campaign" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eCampaign ) );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) );
			Assert.Equal( CampaignDefine.EPlayerState.eNone, GameMng.Inst.PlayerInfo.Campaign.PlayerState );
		}
	}
}
