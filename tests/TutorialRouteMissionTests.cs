/*
 * Plays the tutorial's quest through the interface as a player would, tapping objects by name and
 * then polling with Until for a scene, a label's text or a tutorial revision before the next step.
 * Label reads the UILabel text of a named object and gives null while it is absent, so a poll
 * simply keeps waiting. Walk keeps the player's position from before its tap and waits on both the
 * account's mission and the client's floor. The second test writes a quest and a mission into the
 * account before entering and checks that the revision stays where it was.
 */
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// The tutorial's quest: taken at the bar, its dungeon walked to the clearing room, its reward taken (revisions 4 to 7).
	public class TutorialRouteMissionTests : GameTestBase
	{
		static string Label( string name )
		{
			GameObject go = GameObject.Find( name );
			return go != null ? go.GetComponent<UILabel>().text : null;
		}

		// Taps walk and waits until the server has moved the player and the next button shows.
		void Walk( string next )
		{
			Account.Mission m = Me.CurrentMission;
			// Floor and hex are folded into one number so a single comparison sees a change of
			// either; floor 1, hex 3 gives 103.
			int at = m.Floor * 100 + m.Hex;
			Tap( "Button_Walk" );
			// Also waits for the client's floor to show the account's hex, so the next tap comes
			// only after the screen has caught up.
			Assert.True( Until( () => m.Floor * 100 + m.Hex != at && GameMng.Inst.MissionInfo.FloorMng.CurrentFloor.HexIndex == m.Hex && GameObject.Find( next ) != null ) );
		}

		[Fact]
		public void TheTutorialsQuestIsTakenClearedAndRewardedAtTheBar()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eVsOliverComplete ) );
			Assert.False( Enabled( "Button_hunt" ) );
			Tap( "Button_bar" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_CHECK" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eRecieveQuestComplete, Me.TutorialCount );
			Assert.True( TutorialMng.Inst.Mission.CheckMissionState( MissionTutorialMng.MissionState.eStart ) );

			// Past the talk room and down the stairs to the clearing room.
			Walk( "Button_DoorL" );
			Walk( "Button_Walk" );
			Walk( "Button_Walk" );
			Walk( "Button_DoorR" );
			Tap( "Button_DoorR" );
			Assert.True( Until( () => Label( "Text_Words" ) == "You found them. Well done." ) );
			Tap( "m_EventStage" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eDungeonClear, Me.TutorialCount );
			Assert.True( TutorialMng.Inst.Mission.CheckMissionState( MissionTutorialMng.MissionState.eComp ) );

			// The bar again: the reward ends the quest and the tutorial's quest stage.
			Assert.True( Enabled( "Button_bar" ) );
			Tap( "Button_bar" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_CLEAR" ) );
			Tap( "Button_Bonus" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_COMPLETE" ) );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eQuestComplete, Me.TutorialCount );
			Assert.Equal( 5, Me.Quests[1].State );
			Tap( "Button_Close" );
			Assert.True( Until( () => Enabled( "Button_colosseum" ) ) );
		}

		[Fact]
		public void AfterARestartInTheDungeonTheBarLeadsBackInWithoutAnotherStep()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eRecieveQuestComplete ) );
			// Puts the account directly into the state a restart partway through the dungeon
			// leaves, a quest in state 3 with a mission on floor 1.
			Me.Quests[1] = new Account.Quest { TemplateId = 1, State = 3 };
			Me.CurrentMission = new Account.Mission { QuestId = 1, ScenarioId = 1, Floor = 1 };
			Tap( "Button_bar" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_EXEC" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			// The mission resumes on the floor written above rather than starting over.
			Assert.Equal( 1, GameMng.Inst.MissionInfo.FloorMng.Mission.Floor );
			Assert.Equal( (int)TutorialDefine.ETutorialRivision.eRecieveQuestComplete, Me.TutorialCount );
		}
	}
}
