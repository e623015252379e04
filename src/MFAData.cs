/*
 * Create builds this from a quest. Campaign quests read the campaign mission row and others read
 * the mission scenario row; either way the scenario ID, floor and step are copied out.
 * GetTmMissionFloorList and GetTmMissionEventRoomList must run for the current floor and room
 * before the battle, treasure and EventRoom_* values are filled, since those start at 0. Only
 * normal missions keep their mission row, so the direction and the clear-condition checks give 0
 * or false for campaign quests.
 */
using ZALDENEX.Net;

/// <summary>
/// MissionFloorArea のマスター側データ。クエストのミッション(通常/キャンペーン)のテーブルから、
/// いまのフロアと部屋の行を引いて持つ。
/// </summary>
public class MFAData
{
	private Tm_mission_list m_Mission;
	private int m_FloorBattleID;
	private int m_FloorTreasureID;

	public bool isCampaign { get; private set; }
	public int ScenarioID { get; private set; }
	public int Mission_Floor { get; private set; }
	public int Mission_Step { get; private set; }
	public int Mission_LevelDirection { get { return m_Mission != null ? m_Mission.direction : 0; } }
	public int Floor_Type { get; private set; }

	// 部屋
	public int EventRoom_MissionScenarioID { get { return ScenarioID; } }
	public int EventRoom_Floor { get; private set; }
	public int EventRoom_RoomIndex { get; private set; }
	public int EventRoom_Door { get; private set; }
	public int EventRoom_EventType { get; private set; }
	public int EventRoom_EventID { get; private set; }
	public int EventRoom_EnemyID { get; private set; }
	public int EventRoom_AfterEventOccur { get; private set; }
	public int EventRoom_AfterEventID { get; private set; }
	public bool EventRoom_isDispensable { get; private set; }

	public static MFAData Create( QuestInfo questInfo )
	{
		MFAData data = new MFAData();
		data.isCampaign = questInfo.IsCampaign;
		if( data.isCampaign )
		{
			// The campaign row is not kept, so m_Mission stays null for campaign quests.
			Tm_campaign_mission_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionList( questInfo.ID );
			data.ScenarioID = tm.campaign_mission_id;
			data.Mission_Floor = tm.floor;
			data.Mission_Step = tm.step;
		}
		else
		{
			data.m_Mission = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList( questInfo.MissionScenarioID );
			data.ScenarioID = data.m_Mission.mission_scenario_id;
			data.Mission_Floor = data.m_Mission.floor;
			data.Mission_Step = data.m_Mission.step;
		}
		return data;
	}

	/// <summary>フロアの行を引く(通路の種類と、敵・宝箱のテーブルID)</summary>
	public void GetTmMissionFloorList( int floor )
	{
		if( isCampaign )
		{
			Tm_campaign_mission_floor_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionFloorList( ScenarioID, floor );
			// A missing floor row leaves the previous floor's type and table IDs in place.
			if( tm == null ) return;
			Floor_Type = tm.type;
			m_FloorBattleID = tm.event_battle_id;
			m_FloorTreasureID = tm.event_treasure_id;
		}
		else
		{
			Tm_mission_floor_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionFloorList( ScenarioID, floor );
			if( tm == null ) return;
			Floor_Type = tm.type;
			m_FloorBattleID = tm.event_battle_id;
			m_FloorTreasureID = tm.event_treasure_id;
		}
	}

	public Tm_mission_event_battle_list GetTmMissionEventBattleList( int battleIdx )
	{
		// Uses the battle table ID from the last floor lookup, which is 0 before any lookup.
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventBattleList( m_FloorBattleID, battleIdx );
	}

	public Tm_mission_event_treasure_list GetTmMissionEventTreasure( int treasureIdx )
	{
		// Likewise uses the treasure table ID from the last floor lookup.
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventTreasure( m_FloorTreasureID, treasureIdx );
	}

	/// <summary>部屋の行を引いて EventRoom_* に持つ</summary>
	public void GetTmMissionEventRoomList( int floor, int roomIndex )
	{
		// Floor and room index are stored even when no room row is found, while the other
		// EventRoom_* values keep their previous ones.
		EventRoom_Floor = floor;
		EventRoom_RoomIndex = roomIndex;
		if( isCampaign )
		{
			Tm_campaign_mission_event_room_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionEventRoomList( ScenarioID, floor, roomIndex );
			if( tm == null ) return;
			SetRoom( tm.door, tm.event_type, tm.event_id, tm.enemy_id, tm.after_event_occur, tm.after_event_id, tm.indispensable );
		}
		else
		{
			Tm_mission_event_room_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomList( ScenarioID, floor, roomIndex );
			if( tm == null ) return;
			SetRoom( tm.door, tm.event_type, tm.event_id, tm.enemy_id, tm.after_event_occur, tm.after_event_id, tm.indispensable );
		}
	}

	/// <summary>ミッションのクリア条件のイベントか(0は条件に使わない)</summary>
	public bool IsClaerEventId( int eventId )
	{
		// Checking 0 first keeps empty slots from matching. For example, with slots {7, 0, 0, …},
		// eventId 0 gives false and eventId 7 gives true.
		if( eventId == 0 || m_Mission == null ) return false;
		int[] ids = { m_Mission.clear_event_id_0, m_Mission.clear_event_id_1, m_Mission.clear_event_id_2, m_Mission.clear_event_id_3,
			m_Mission.clear_event_id_4, m_Mission.clear_event_id_5, m_Mission.clear_event_id_6, m_Mission.clear_event_id_7 };
		return System.Array.IndexOf( ids, eventId ) >= 0;
	}

	/// <summary>ミッションのクリア条件の敵か(0は条件に使わない)</summary>
	public bool IsClearEnemyId( int enemyId )
	{
		// Same rule as the event check, applied to the eight enemy slots.
		if( enemyId == 0 || m_Mission == null ) return false;
		int[] ids = { m_Mission.clear_enemy_id_0, m_Mission.clear_enemy_id_1, m_Mission.clear_enemy_id_2, m_Mission.clear_enemy_id_3,
			m_Mission.clear_enemy_id_4, m_Mission.clear_enemy_id_5, m_Mission.clear_enemy_id_6, m_Mission.clear_enemy_id_7 };
		return System.Array.IndexOf( ids, enemyId ) >= 0;
	}

	private void SetRoom( int door, int eventType, int eventId, int enemyId, int afterOccur, int afterId, int indispensable )
	{
		EventRoom_Door = door;
		EventRoom_EventType = eventType;
		EventRoom_EventID = eventId;
		EventRoom_EnemyID = enemyId;
		EventRoom_AfterEventOccur = afterOccur;
		EventRoom_AfterEventID = afterId;
		// The table stores whether the room is required, so the flag kept here is its inverse: 0
		// gives true, and any other value gives false.
		EventRoom_isDispensable = ( indispensable == 0 );
	}
}
