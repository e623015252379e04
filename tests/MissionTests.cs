using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;
using ZALDENEXServer;

namespace ZALDENEXTests
{
	// Quests at the bar and the mission (dungeon floors) they lead to, from a new player.
	public class MissionTests : GameTestBase
	{
		static Account Player( GameServer server )
		{
			return server.State.FindAccount( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID );
		}

		static string Label( string name )
		{
			GameObject go = GameObject.Find( name );
			return go != null ? go.GetComponent<UILabel>().text : null;
		}

		// The hex the client stands on.
		static MissionFloorArea Client()
		{
			return GameMng.Inst.MissionInfo.FloorMng.CurrentFloor;
		}

		// Taps walk and waits for the next hex and its button.
		void Walk( string next )
		{
			Account.Mission m = Player( Server ).CurrentMission;
			int at = m.Floor * 100 + m.Hex;
			Tap( "Button_Walk" );
			Assert.True( Until( () => m.Floor * 100 + m.Hex != at && Client().HexIndex == m.Hex && GameObject.Find( next ) != null ) );
		}

		// A new player past the tutorial (the bar opens after it), at Home.
		void NewVeteran()
		{
			Assert.True( NewPlayer() );
			Player( Server ).TutorialCount = 12;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) );
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && UIFooter.SharedInstance != null && !UIFooter.TryMoveCheck() ) );
			Frames( 30 );
		}

		// The bar: the Home footer's Bar button.
		static void OpenBar()
		{
			Tap( "Button_bar" );
			Assert.True( Until( () => !string.IsNullOrEmpty( Label( "Label_State" ) ) ) );
		}

		// Takes the quest at the bar and waits in the mission's first hex.
		void EnterMission()
		{
			NewVeteran();
			OpenBar();
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
		}

		[Fact]
		public void QuestTakenAtTheBarIsWalkedToItsClearingRoomAndRewarded()
		{
			NewVeteran();
			OpenBar();
			Assert.Equal( "Basement Rescue", Label( "Label_Title" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			Account me = Player( Server );
			Assert.Equal( 3, me.Quests[1].State );	// taken
			// Floor 0: a talk room on the left, then the stairs down.
			Walk( "Button_DoorL" );
			Tap( "Button_DoorL" );
			Assert.True( Until( () => Label( "Text_Words" ) == "The stairs lead down." ) );
			Tap( "m_EventStage" );
			Tap( "Button_No" );	// its question: no ends the talk
			Assert.True( Until( () => GameObject.Find( "Button_DoorL" ) == null && GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Single( me.CurrentMission.RoomsDone );
			Walk( "Button_Walk" );
			Walk( "Button_Walk" );
			Assert.Equal( 1, me.CurrentMission.Floor );
			// Floor 1: the clearing room on the right cannot be passed by.
			Walk( "Button_DoorR" );
			Assert.Null( GameObject.Find( "Button_Walk" ) );
			Tap( "Button_DoorR" );
			Assert.True( Until( () => Label( "Text_Words" ) == "You found them. Well done." ) );
			Tap( "m_EventStage" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) );
			Assert.Equal( 4, me.Quests[1].State );	// cleared
			Assert.Equal( 16, GameMng.Inst.PlayerInfo.HP );
			// Back at the bar the reward is taken: 500 GP, two medicines, 60 EXP on the 20 walked (level 2 at 50).
			Assert.True( Until( () => GameMng.Inst.ThisScene<SceneHome>() != null && !UIFooter.TryMoveCheck() ) );
			Frames( 30 );
			int gp = me.Gp;
			OpenBar();
			Assert.Equal( "QUEST_STATE_CLEAR", Label( "Label_State" ) );
			Tap( "Button_Bonus" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_COMPLETE" ) );
			Assert.Equal( gp + 500, me.Gp );
			Assert.Equal( 5, me.Items[0].Count );
			Assert.Equal( 2, me.Level );
			Assert.Equal( me.Gp, GameMng.Inst.PlayerInfo.Value.GP );
			Assert.Equal( 5, GameMng.Inst.PlayerInfo.Value.Item.Medicine.Item_Count );
			// The reward is shown, then the level-up (the friend and card limits of level 2).
			Assert.StartsWith( "ITEM_NAME_GEM x500", Label( "Root/scale/Label" ) );
			Tap( "Button_Ok" );
			Assert.True( Until( () => Label( "level/number_after" ) == "002" ) );
			Assert.Equal( "105", Label( "guardian_limit/number_after" ) );
			Tap( "MUIDirectionLvup/Button" );
			Assert.True( Until( () => GameObject.Find( "MUIDirectionLvup" ) == null ) );
		}

		[Fact]
		public void TalkRoomPlaysItsStoryEventUntilTapped()
		{
			EnterMission();
			// Event 9001 came with the event pack at boot.
			Walk( "Button_DoorL" );
			Tap( "Button_DoorL" );
			// The talk types out: a tap shows all of it, the next goes on to the question; yes goes on with the talk.
			Assert.True( Until( () => !string.IsNullOrEmpty( Label( "Text_Words" ) ) ) );
			Assert.NotEqual( "The stairs lead down.", Label( "Text_Words" ) );
			Assert.Equal( "[FF8080]Doc", Label( "Text_name" ) );
			Tap( "m_EventStage" );
			Assert.Equal( "The stairs lead down.", Label( "Text_Words" ) );
			Frames( 200 );
			Assert.Null( GameObject.Find( "Button_Walk" ) );
			Tap( "m_EventStage" );
			Assert.True( Until( () => GameObject.Find( "Button_Yes" ) != null ) );
			Assert.Equal( "Look around before going on?", Label( "Root/scale/Label" ) );
			Assert.Null( GameObject.Find( "Button_Walk" ) );
			Tap( "Button_Yes" );
			// Its action task: the talk waits for the action button, then for the gauge.
			Assert.True( Until( () => GameObject.Find( "Button_Action" ) != null ) );
			Frames( 60 );
			Assert.NotEqual( "Nothing here but dust.", Label( "Text_Words" ) );
			Tap( "Button_Action" );
			Assert.True( Until( () => Label( "Text_Words" ) == "Nothing here but dust." ) );
			Assert.Null( GameObject.Find( "UIEventAction00(Clone)" ) );
			Tap( "m_EventStage" );
			Assert.True( Until( () => GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Null( GameObject.Find( "Text_Words" ) );
		}

		[Fact]
		public void PassingTheTalkRoomByLeavesItUnentered()
		{
			EnterMission();
			Walk( "Button_DoorL" );
			Walk( "Button_Walk" );
			Assert.Empty( Player( Server ).CurrentMission.RoomsDone );
			Assert.Equal( MissionFloorArea.EType.eStairs, Client().Type );
		}

		[Fact]
		public void WalkingWithoutHpOpensTheRecoverShopAndMedicineRefillsIt()
		{
			EnterMission();
			Account me = Player( Server );
			me.Hp = 0;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) );
			Tap( "Button_Walk" );
			Assert.True( Until( () => GameObject.Find( "UIRecoverShop(Clone)" ) != null ) );
			Assert.Equal( 0, me.CurrentMission.Hex );
			// The shop's use button: one medicine restores its 10 HP, then the shop closes.
			Tap( "Button_Use" );
			Tap( "Button_Yes" );
			Tap( "Button_Ok" );
			Assert.True( Until( () => GameObject.Find( "UIRecoverShop(Clone)" ) == null ) );
			Assert.Equal( 10, me.Hp );
			Assert.Equal( 10, GameMng.Inst.PlayerInfo.HP );
			Assert.Equal( 2, GameMng.Inst.PlayerInfo.Value.Item.Medicine.Item_Count );
		}

		[Fact]
		public void WithoutMedicineTheRecoverShopHoldsNoneAndRefusesUse()
		{
			EnterMission();
			Account me = Player( Server );
			me.Hp = 0;
			me.Items.RemoveAll( i => i.TemplateId == 1 );
			bool done = false;
			AccessMng.RequestSynchroAfterPresent( ok => done = ok );
			Assert.True( Until( () => done ) );
			Tap( "Button_Walk" );
			Assert.True( Until( () => GameObject.Find( "UIRecoverShop(Clone)" ) != null ) );
			Assert.Equal( "0", Label( "UIRecoverShop(Clone)/Panel/List/Have/Label" ) );
			Tap( "Button_Use" );
			Assert.True( Until( () => Label( "Dialog_SystemOk(Clone)/Root/scale/Label" ) == "UI_RECOVER_USE_ERROR_001" ) );
		}

		[Fact]
		public void MedicineBoughtWithCoinsInTheRecoverShopIsUsedAtOnceWhenHpIsShort()
		{
			EnterMission();
			Account me = Player( Server );
			me.Hp = 0;
			me.Coin = 5;
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) );
			Tap( "Button_Walk" );
			Tap( "1_ShopItem_01/Button_Buy" );
			Tap( "Button_Yes" );
			Tap( "Button_Ok" );	// bought: the shop goes on to the use prompt
			Assert.True( Until( () => me.Coin == 0 && GameObject.Find( "Dialog_SystemYesNo(Clone)" ) != null ) );
			Assert.Equal( "4", GameObject.Find( "UIRecoverShop(Clone)/Panel/List/Have/Label" ).GetComponent<UILabel>().text );	// the one bought is held
			Tap( "Button_Yes" );
			Tap( "Button_Ok" );
			Assert.True( Until( () => GameObject.Find( "UIRecoverShop(Clone)" ) == null ) );
			Assert.Equal( 10, me.Hp );
			Assert.Equal( 3, me.Items.Find( i => i.TemplateId == 1 ).Count );
			Assert.Equal( 0, GameMng.Inst.PlayerInfo.Value.Coin );
		}

		[Fact]
		public void GivingUpFromTheMissionsFooterEndsItAndTheQuestCanBeTakenAgain()
		{
			EnterMission();
			Account me = Player( Server );
			Walk( "Button_DoorL" );
			// The mission's footer opens the bar's board; giving up leads home.
			Assert.True( Until( () => !UIFooter.TryMoveCheck() ) );
			Tap( "Button_bar" );
			Assert.True( Until( () => Label( "Label_State" ) == "QUEST_STATE_EXEC" ) );
			Tap( "Button_GiveUp" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eHome ) && AtHome() );
			Assert.Null( me.CurrentMission );
			Frames( 30 );
			OpenBar();
			Assert.Equal( "QUEST_STATE_CHECK", Label( "Label_State" ) );
			Assert.Null( GameObject.Find( "Button_Bonus" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Equal( 0, me.CurrentMission.Hex );
		}

		[Fact]
		public void HpComesBackOverTimeAsTheClientCountsIt()
		{
			EnterMission();
			Account me = Player( Server );
			me.Hp = 0;
			me.HpDate -= 2 * 180 + 60;	// two points and a part of the third
			bool done = false;
			AccessMng.RequestSynchroPlayerData( ok => done = ok );
			Assert.True( Until( () => done ) );
			Assert.Equal( 2, me.Hp );
			Assert.Equal( 2, GameMng.Inst.PlayerInfo.HP );
			Walk( "Button_DoorL" );
			Assert.Equal( 1, me.Hp );
		}

		// Quest 2 (battle rooms) taken at the bar by a player past the tutorial at its level; waits in the mission's first hex.
		void EnterBattleMission()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eEndTutorial ) );
			Me.Quests[1] = new Account.Quest { TemplateId = 1, State = 5, ClearCount = 1 };	// the first quest done
			Me.Level = 3;	// quest 2 occurs
			OpenBar();
			Assert.Equal( "Cellar Raid", Label( "Label_Title" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
		}

		// Enters the battle room through its door: the encounter, then the card battle replays the fight to its result.
		static void Fight( string door, string result )
		{
			Tap( door );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eCardBattle && GameObject.Find( "Button_Next" ) != null ) );
			Assert.Equal( result, Label( "Label_Result" ) );
			Assert.True( GameMng.Inst.MissionInfo.isBattle );
			Tap( "Button_Next" );
		}

		[Fact]
		public void BattleRoomWonGivesItsGpAndIsPassed()
		{
			EnterBattleMission();
			int gp = Me.Gp;
			Walk( "Button_DoorL" );
			Me.Exp = 290;	// the battle's 10 EXP reach level 4
			Fight( "Button_DoorL", "CARDBATTLE_RESULT_WIN" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Null( GameObject.Find( "Button_DoorL" ) );
			Assert.Single( Me.CurrentMission.RoomsWon );
			Assert.Equal( gp + 50, Me.Gp );
			Assert.Equal( Me.Gp, GameMng.Inst.PlayerInfo.Value.GP );
			// The mission shows the level-up, as the board does.
			Assert.Equal( "004", Label( "level/number_after" ) );
			Assert.Equal( "003", Label( "level/number_before" ) );
			Tap( "MUIDirectionLvup/Button" );
			Assert.True( Until( () => GameObject.Find( "MUIDirectionLvup" ) == null ) );
			Walk( "Button_DoorR" );
		}

		[Fact]
		public void BattleRoomLostCostsHpAndOffersTheDoorAgain()
		{
			EnterBattleMission();
			Walk( "Button_DoorL" );
			Walk( "Button_DoorR" );
			int hp = Me.Hp;
			Fight( "Button_DoorR", "CARDBATTLE_RESULT_LOSE" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && Me.Hp == hp - 5 && GameObject.Find( "Button_DoorR" ) != null ) );
			Assert.Empty( Me.CurrentMission.RoomsWon );
			Assert.Equal( 2, Me.CurrentMission.Hex );
			Assert.True( Until( () => GameMng.Inst.PlayerInfo.HP == hp - 5 ) );
			// The door offered again leads to the battle again.
			Fight( "Button_DoorR", "CARDBATTLE_RESULT_LOSE" );
		}

		[Fact]
		public void BranchTakenOnTheWrongSideLeadsBackToIt()
		{
			EnterBattleMission();
			Walk( "Button_DoorL" );
			Walk( "Button_DoorR" );
			Walk( "Button_JuncL" );
			bool left = Client().Branch_Correct == MissionFloorArea.EBranchDir.eLeft;
			string right = left ? "Button_JuncL" : "Button_JuncR", wrong = left ? "Button_JuncR" : "Button_JuncL";
			int hp = Me.Hp;
			Tap( wrong );
			Assert.True( Until( () => Client().IsEventDone && GameObject.Find( right ) != null ) );
			Assert.Equal( 3, Me.CurrentMission.Hex );
			Assert.Equal( 1, Me.CurrentMission.Misses[3] );
			Assert.Equal( hp - 1, Me.Hp );
			Assert.Null( GameObject.Find( wrong ) );
			Tap( right );
			Assert.True( Until( () => Me.CurrentMission.Hex == 4 && Client().HexIndex == 4 ) );
		}

		[Fact]
		public void CampRoomPastTheBranchRefillsHpAndIsPassed()
		{
			EnterBattleMission();
			Walk( "Button_DoorL" );
			Walk( "Button_DoorR" );
			Walk( "Button_JuncL" );
			Tap( Client().Branch_Correct == MissionFloorArea.EBranchDir.eLeft ? "Button_JuncL" : "Button_JuncR" );
			Assert.True( Until( () => Client().HexIndex == 4 && GameObject.Find( "Button_DoorR" ) != null ) );
			Assert.Equal( MissionFloorArea.ERoomType.eCamp, Client().Room_Type );
			Assert.True( Me.Hp < Me.MaxHp );
			// The door, the camp's messages, then its window tapped.
			Tap( "Button_DoorR" );
			Tap( "MUIWnd" );
			Assert.True( Until( () => GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Null( GameObject.Find( "Button_DoorR" ) );
			Assert.Equal( Me.MaxHp, Me.Hp );
			Assert.Contains( 3, Me.CurrentMission.RoomsDone );
			Assert.Equal( Me.MaxHp + "/" + Me.MaxHp, Label( "_LabelHP" ) );
		}

		[Fact]
		public void SquaresOnThePathAreSettledFromTheirData()
		{
			Assert.True( AtRevision( TutorialDefine.ETutorialRivision.eEndTutorial ) );
			Me.Quests[1] = new Account.Quest { TemplateId = 1, State = 5, ClearCount = 1 };
			Me.Quests[2] = new Account.Quest { TemplateId = 2, State = 5, ClearCount = 1 };
			Me.Level = 3;	// quest 3 occurs
			OpenBar();
			Assert.Equal( "Sewer Path", Label( "Label_Title" ) );
			Tap( "Button_Start" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			int gp = Me.Gp, medicine = Me.Items.Find( i => i.TemplateId == 1 ).Count;
			// Hex 1: the enemy of battle list 1 (group 1, 50 GP) is fought on stepping onto it, then walked past.
			Fight( "Button_Walk", "CARDBATTLE_RESULT_WIN" );
			Assert.True( Until( () => AppMng.Inst.NowScene == Define.EScene.eMission && GameObject.Find( "Button_Walk" ) != null ) );
			Assert.Equal( gp + 50, Me.Gp );
			// The chest: its rewards (100 GP, a medicine) shown in its banner and the window.
			Walk( "MUIWnd" );
			Assert.NotNull( GameObject.Find( "UITreasureItemGet(Clone)" ) );
			Assert.Equal( "MISSION_EVENTTYPE_TREASURE\nMISSION_EVENTTYPE_DEBRIS_MESSAGE_09S x100\nMISSION_EVENTTYPE_DEBRIS_MESSAGE_04 x1", Label( "MUIWnd" ) );
			Assert.Equal( gp + 150, Me.Gp );
			Tap( "MUIWnd" );
			Assert.True( Until( () => Client().IsEventDone && GameObject.Find( "Button_Walk" ) != null ) );
			// Rubble: reward index 3 (50 GP); the bomb burns and gives its 10 GP; the hole its medicine; the sensor the floor's enemy.
			Walk( "MUIWnd" );
			Assert.EndsWith( ( gp + 150 ) + " > " + ( gp + 200 ), Label( "MUIWnd" ) );
			Tap( "MUIWnd" );
			Walk( "MUIWnd" );
			Assert.NotNull( GameObject.Find( "MUI_EffBurn(Clone)" ) );
			Assert.Equal( gp + 210, Me.Gp );
			Tap( "MUIWnd" );
			Walk( "MUIWnd" );
			Assert.Equal( medicine + 2, Me.Items.Find( i => i.TemplateId == 1 ).Count );
			Tap( "MUIWnd" );
			Walk( "MUIWnd" );
			Assert.Equal( "MISSION_EVENTTYPE_SENSOR\n2", Label( "MUIWnd" ) );
			Tap( "MUIWnd" );
			Walk( "Button_DoorL" );
			// Food gives its 5 HP; the event character talks; the shortcut leads on to the clearing room.
			int hp = Me.Hp;
			Walk( "MUIWnd" );
			Assert.Equal( hp + 4, Me.Hp );
			Tap( "MUIWnd" );
			Tap( "Button_Walk" );
			Assert.NotNull( ReadEvent() );
			Tap( "Button_Walk" );
			Assert.True( Until( () => Label( "MUIWnd" ) == "MISSION_EVENTTYPE_SHORTCUT\n 10 > 12" ) );
			Tap( "MUIWnd" );
			Assert.True( Until( () => Client().HexIndex == 12 && GameObject.Find( "Button_DoorR" ) != null ) );
			Assert.Equal( 12, Me.CurrentMission.Hex );
		}

		// The server refuses the request: its error dialog, then the failure.
		static void Refused( ReqApiBase req )
		{
			bool? result = null;
			ZALDENEXNetAPI.Send( req, ok => result = ok );
			Assert.True( Until( () => GameObject.Find( "Button_Ok" ) != null ) );
			Tap( "Button_Ok" );
			Assert.True( Until( () => result != null ) );
			Assert.False( result.Value );
		}

		[Fact]
		public void UnclearedQuestGivesNoRewardAndATakenQuestCannotStartAgain()
		{
			EnterMission();
			Account me = Player( Server );
			int gp = me.Gp;
			ReqApiQuestGainBonus bonus = (ReqApiQuestGainBonus)NetCommand.REQ_API_QUEST_GAIN_BONUS.ToRequest();
			bonus.quest_template_id = 1;
			Refused( bonus );
			Assert.Equal( gp, me.Gp );
			ReqApiQuestStart start = (ReqApiQuestStart)NetCommand.REQ_API_QUEST_START.ToRequest();
			start.quest_template_id = 1;
			Refused( start );
			Assert.Equal( 3, me.Quests[1].State );
		}
	}
}
