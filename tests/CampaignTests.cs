using System.Net.Http;
using MsgPack;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The campaign (team event): a player registered in a team opens it from the Home footer, reads its quests, log and
	// team; the stand-in's rules for taking part, quests and rewards.
	public class CampaignTests : GameTestBase
	{
		const int HUNT_QUEST = 101, TEAM = 2;

		// A command posted to the stand-in as the campaign's web page does; its result code.
		int Post( string command, string fields = "" )
		{
			using( HttpClient http = new HttpClient() ) {
				string body = "account_id=" + System.Uri.EscapeDataString( Me.AccountId ) + "&app_version=10000" + fields;
				byte[] reply = http.PostAsync( Server.BaseUrl + "api/" + command, new StringContent( body, System.Text.Encoding.UTF8,
					"application/x-www-form-urlencoded" ) ).Result.Content.ReadAsByteArrayAsync().Result;
				return System.Convert.ToInt32( ( (object[])new BoxingPacker().Unpack( reply ) )[0] );
			}
		}

		// A mate in the team who hunted 12 zombies for the hunt quest.
		Account AddMate()
		{
			Account mate = Server.State.AddAccount( "mate" );
			mate.Name = "Mate";
			mate.Level = 7;
			Server.State.AddPlayer( mate );
			mate.CampaignId = 1;
			mate.CampaignTeam = TEAM;
			mate.CampaignQuests[HUNT_QUEST] = new Account.CampaignQuest { QuestId = HUNT_QUEST, State = 1, HuntCount = 12 };
			mate.CampaignActivities.Add( new Account.CampaignActivity { QuestId = HUNT_QUEST, Date = 1800000000, HuntAdd = 12, HuntCount = 12 } );
			return mate;
		}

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
			return Until( () => AppMng.Inst.NowScene == Define.EScene.eCampaign && GameObject.Find( "uncheck_No00000065" ) != null );
		}

		[Fact]
		public void TeamMemberOpensTheCampaignAndReadsQuestsLogAndTeam()
		{
			AddMate();
			Assert.True( Veteran() );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_register" ) );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_join", "&team_index=" + TEAM ) );
			Assert.True( OpenFromFooter() );

			Assert.Equal( TEAM, GameMng.Inst.PlayerInfo.Campaign.TeamIndex );
			Assert.Equal( "Clear the Mall", Text( "uncheck_No00000065/Label_Lank" ) );
			Assert.Equal( "12/30", Text( "uncheck_No00000065/label_Tassei" ) );
			Assert.Equal( "1", Text( "uncheck_No00000065/label_Sanka" ) );
			Assert.Equal( "2", Text( "QuestNumNew/Label_QuestNumTotal" ) );
			Assert.Equal( 1, GameMng.Inst.PlayerInfo.Campaign.Activity.GetLogCnt() );

			Tap( "Button_TeamInfor" );
			Assert.True( Until( () => GameObject.Find( "Campaign_Team_Info(Clone)" ) != null ) );
			Assert.Null( GameObject.Find( "Campaign_Newest_Quest_List(Clone)" ) );
			Assert.Equal( 2, GameMng.Inst.PlayerInfo.Campaign.GetTeamMemberInfoAll().Length );
			Assert.Equal( "12", Text( "Team_List/Grid/TeamPanel(Clone)/label＿Tassei" ) );
		}

		[Fact]
		public void QuestRewardsShowByRankAndAClearedQuestPaysOnce()
		{
			Assert.True( Veteran() );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_register" ) );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_join", "&team_index=0" ) );
			Assert.True( OpenFromFooter() );
			Tap( "uncheck_No00000065" );
			Assert.True( Until( () => GameObject.Find( "Campaign_Quest_Info(Clone)" ) != null ) );
			Assert.Equal( "x3", Text( "Campaign_Quest_Info(Clone)/Label_rewrdA1_No" ) );
			Assert.Equal( "---", Text( "Campaign_Quest_Info(Clone)/Label_rewrdD2" ) );

			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_start_quest", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( ApiHandler.FAILURE, Post( "campaign_gain_quest_reward", "&campaign_quest_id=" + HUNT_QUEST ) );
			Me.CampaignQuests[HUNT_QUEST].State = 2;	// cleared by the team's hunts
			int presents = Me.Presents.Count;
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_gain_quest_reward", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( presents + 2, Me.Presents.Count );	// the only team ranks first: rank A's two rows
			Assert.Equal( 3, Me.CampaignQuests[HUNT_QUEST].State );
			Assert.Equal( ApiHandler.FAILURE, Post( "campaign_gain_quest_reward", "&campaign_quest_id=" + HUNT_QUEST ) );
		}

		[Fact]
		public void OnlyOneQuestOfATypeRunsAndASuspendedOneStartsAgain()
		{
			Assert.True( NewPlayer() );
			Assert.Equal( ApiHandler.ERR_PLAYER_BADREQUEST, Post( "campaign_start_quest", "&campaign_quest_id=" + HUNT_QUEST ) );	// no team yet
			Post( "campaign_register" );
			Post( "campaign_join" );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_start_quest", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( ApiHandler.FAILURE, Post( "campaign_start_quest", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_suspend_quest", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( ApiHandler.SUCCESS, Post( "campaign_start_quest", "&campaign_quest_id=" + HUNT_QUEST ) );
			Assert.Equal( 1, Me.CampaignQuests[HUNT_QUEST].State );
			Assert.Equal( ApiHandler.FAILURE, Post( "campaign_register" ) );	// once a campaign
		}

		[Fact]
		public void JoiningATeamThatDoesNotExistIsRefused()
		{
			Assert.True( NewPlayer() );
			Post( "campaign_register" );
			Assert.Equal( ApiHandler.ERR_PLAYER_BADREQUEST, Post( "campaign_join", "&team_index=9" ) );
			Assert.Equal( 0, Me.CampaignTeam );
		}

		[Fact]
		public void PlayerOutsideTheCampaignIsSentBackHome()
		{
			Assert.True( Veteran() );
			Frames( 30 );
			Tap( "Button_Campaign" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eCampaign ) );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) );
			Assert.Equal( CampaignDefine.EPlayerState.eNone, GameMng.Inst.PlayerInfo.Campaign.PlayerState );
		}
	}
}
