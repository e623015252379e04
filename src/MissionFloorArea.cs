/*
 * Builds a description of one mission map hex by combining server state (RocMission and
 * RocMissionHex) with master-table data loaded through MFAData. The three-argument constructor
 * first finds quest info and loads the floor. It then tries CheckRoom. A hex with a room list
 * becomes a last room or a plain room, and the event switch is skipped. Otherwise the hex's Event
 * code sets Type and the matching group of properties. Several room properties read m_MFAData on
 * each access rather than copying it. GetFieldType, GetEnemyId and GetEventId turn the finished
 * classification into a field visual or an ID, and Dump appends a text listing.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;
using ServerDefine = ZALDENEX.Net.ServerDefineMission;


// パネル情報
public class MissionFloorArea
{
	// パネルのタイプ
	public enum EType
	{
		eNone,			// なし
		eLastRoom,		// 最終部屋
		eStairs,		// 階段
		eRoom,			// 部屋
		eBranch,		// 分岐
		eEnemy,			// 敵
		eTreasure,		// 宝箱
		eNormalEvent,	// 通常イベント
	}

	// 分岐タイプ
	public enum EBranchType
	{
		eMoreExp,		// 経験値100
		eBonusRoot,		// ボーナスレア度+
	}

	// 分岐正解
	public enum EBranchDir
	{
		/// <summary>
		/// Branch_Correct is cast from bit 0 of the hex EventValue, so 0 means left and 1 means
		/// right.
		/// </summary>
		eLeft,	// 左
		eRight,	// 右
	}

	// 分岐戻り先
	public enum EBranchReturn
	{
		eStart,		// 出発地点
		eBranch,	// 分岐地点
	}

	// 最終部屋タイプ
	public enum ELastRoomType
	{
		eBattle,			// 戦闘のみ
		eEvent,				// イベントのみ
		eEventBattle,		// イベント＋戦闘
		eEventBattleWinEvent, // １イベント＋戦闘後の勝利イベント
		eEventBattleLoseEvent, // １イベント＋戦闘後の敗北イベント
		eEventBattleEvent,		// ２イベント＋戦闘
	}

	// 階段タイプ
	public enum EStairsType
	{
		/// <summary>
		/// Stairs_Type is cast straight from Mission_LevelDirection, so this order must match that
		/// integer.
		/// </summary>
		eUp,		// 上り階段
		eDown,		// 下り階段
		eHorizon,	// 横に移動する階段（現在未使用）
	}

	// 部屋正解
	public enum ERoomDir
	{
		/// <summary>
		/// Room_Dir is cast from EventRoom_Door, so this order must match the door integer.
		/// GetFieldType sends unknown values to the left door.
		/// </summary>
		eLeft,			// 左
		eRight,			// 右
		eLeftMark1,		// 左(WARNING)
		eRightMark1,	// 右(WARNING)
		eLeftMark2,		// 左(DANGER)
		eRightMark2,	// 右(DANGER)
		eCenter,		// 中央
	}

	// 部屋タイプ
	public enum ERoomType
	{
		eBattle,		// 戦闘
		eEvent,			// イベント
		eCamp,			// キャンプ
		eShortCut,		// ショートカット
		eEventBattle,	// イベント＋戦闘
		eClearEvent,	// クリア条件イベント
	}

	// 部屋敵イベント
	public enum ERoomClearEventType
	{
		eBattle,		// 戦闘
		eEvent,			// イベント
		eEventBattle,	// イベント＋戦闘
	}

	// 部屋敵イベント
	public enum ERoomEnemyEvent
	{
		eNone,				// なし
		eAfterBattle,		// 戦闘後
		eAfterBattleWin,	// 戦闘後勝利時
		eAfterBattleLose,	// 戦闘後敗北時
	}

	// 敵イベント
	public enum EEnemyEvent
	{
		eNone,				// なし
		eAfterBattle,		// 戦闘後
		eAfterBattleWin,	// 戦闘後勝利時
		eAfterBattleLose,	// 戦闘後敗北時
	}

	/// <summary>
	/// Bit values combined with | in CheckRoom. The exact combination then chooses LastRoom_Type.
	/// Battle is 1, event is 2, win after-event is 4 and lose after-event is 8.
	/// </summary>
	public enum ELastRoomFlg
	{
		eBattleFlg = 1,
		eEventFlg = 1 << 1,
		eWinAfterEventFlg = 1 << 2,
		eLoseAfterEventFlg = 1 << 3,

	}


	// 通常イベントタイプ
	public enum ENormalEventType
	{
		eRubble,	// 瓦礫
		eBomb,		// 爆弾
		eHole,		// ホール
		eSensor,	// センサー
		eShortCut,	// ショートカット
		eFood,		// 食事
		eChara,		// 君主
	}
	// 通常イベント爆弾
	public enum ENormalEventBombCorrect
	{
		/// <summary>
		/// NormalEvent_Bomb_Correct is cast from the whole EventValue, so 0 is left and 1 is right.
		/// </summary>
		eLeft,		// 左
		eRight,		// 右
	}

	/// <summary>
	/// Used only by Dump. The parameterless constructor leaves all three of these fields null, so
	/// the pass-through properties, IsWeakRoom and Dump need the three-argument constructor.
	/// </summary>
	private RocMission m_RocMission;
	private RocMissionHex m_RocMissionHex;
	/// <summary>
	/// Holds master data for the current quest and floor, and the room row last loaded by
	/// CheckRoom. Many properties below read it on each access.
	/// </summary>
	private MFAData m_MFAData;

	// プロパティ
	public EType Type { get; private set; }					// タイプ
	/// <summary>
	/// Reset first sets this from MissionFieldDefine.GetPassageVar, and the full constructor then
	/// replaces it with the floor's Floor_Type.
	/// </summary>
	public int PassageVariation{ get; private set; }	// 通路タイプ
	// 最終部屋(LastRoom_Battle_EnemyGroupID,LastRoom_Event_EventID,はメソッド)
	public ELastRoomType LastRoom_Type { get; private set; }	// タイプ
	/// <summary>
	/// Only CheckRoom builds this, and only for a hex in the last area that has rooms. Otherwise it
	/// stays 0.
	/// </summary>
	public ELastRoomFlg LastRoom_Flg { get; private set; }	// 最終部屋用フラグ
	/// <summary>
	/// This, Room_Battle_EnemyGroupID and Room_ClearEvent_EnemyGroupID all read the same
	/// EventRoom_EnemyID. They differ only in which Type they are meant for.
	/// </summary>
	public int LastRoom_Battle_EnemyGroupID
	{
		get { return m_MFAData.EventRoom_EnemyID; }
	}
	public int LastRoom_Event_EventID
	{
		get { return m_MFAData.EventRoom_EventID; }
	}
	// 最終部屋に移動しない奴
	public int LastRoom_Event_AfterEventID
	{
		// The same EventRoom_AfterEventID backs Room_Battle_EnemyEventID. GetEventId returns it
		// for every battle-bearing last room type.
		get { return m_MFAData.EventRoom_AfterEventID; }
	}
	// 敵
	public int LastRoom_Battle_EnemySilhouette { get; private set; }// エネミーシルエット情報
	// 階段
	public EStairsType Stairs_Type { get; private set; }	// タイプ
	// 部屋(Room_Battle_EnemyGroupID,Room_Event_EventID,fRoom_ClearEvent_EnemyGroupID,Room_ClearEvent_EventID　はメソッド)
	public ERoomDir Room_Dir
	{
		// The cast is not range-checked, so any integer reaches GetFieldType.
		get { return  (ERoomDir)m_MFAData.EventRoom_Door; }
	}
	public ERoomType Room_Type { get; private set; }						// タイプ
	public int Room_Battle_EnemyGroupID								// 敵グループID
	{
		get { return m_MFAData.EventRoom_EnemyID; }
	}
	public ERoomEnemyEvent Room_Battle_EnemyEventType{ get; private set; }	// タイプ
	public int Room_Battle_EnemyEventID								// イベントID
	{
		get { return m_MFAData.EventRoom_AfterEventID; }
	}
	/// <summary>
	/// CheckRoom sets this and the two other room silhouettes together, and only when the room has
	/// a non-zero enemy ID that the enemy table finds. Otherwise they stay 0.
	/// </summary>
	public int Room_Battle_EnemySilhouette { get; private set; }	// エネミーシルエット情報

	public int Room_Event_EventID									// イベントID
	{
		get { return m_MFAData.EventRoom_EventID; }
	}
	public ERoomClearEventType Room_ClearEvent_Type { get; private set; }	// クリア条件部屋のタイプ
	public int Room_ClearEvent_EnemyGroupID															// クリア条件となる敵グループID
	{
		get { return m_MFAData.EventRoom_EnemyID; }
	}
	public int Room_ClearEvent_EventID																// クリア条件となるイベントID

	{
		get { return m_MFAData.EventRoom_EventID; }
	}
	public int Room_ClearEvent_EnemySilhouette { get; private set; }	// エネミーシルエット情報

	// 分岐
	public EBranchType Branch_Type { get; private set; }	// タイプ
	public EBranchReturn Branch_Return { get; private set; }	// 戻り先
	public EBranchDir Branch_Correct { get; private set; }	// 正しい選択
	/// <summary>
	/// Set from EventValue: true only when bit 3 is set and bit 2 is clear.
	/// </summary>
	public bool Branch_IsCoin { get; private set; }		//コインが出たか

	// 敵
	public int Enemy_EnemyGroupID { get; private set; }				// 敵グループID
	public EEnemyEvent Enemy_EnemyEvent { get; private set; }			// 戦闘後イベントタイプ
	public int Enemy_EnemyEventID { get; private set; }				// 戦闘後イベントID
	public int Enemy_EnemySilhouette { get; private set; }			// エネミーシルエット情報

	// 宝箱
	public QuestDefine.EReward Treasure_Reware1 { get; private set; }			// 報酬1
	public int Treasure_Reware1TemplateID { get; private set; }	// 報酬1テンプレートID
	public int Treasure_Reware1Num { get; private set; }			// 報酬1付加値
	public QuestDefine.EReward Treasure_Reware2 { get; private set; }			// 報酬2
	public int Treasure_Reware2TemplateID { get; private set; }	// 報酬2テンプレートID
	public int Treasure_Reware2Num { get; private set; }			// 報酬2付加値
	public QuestDefine.EReward Treasure_Reware3 { get; private set; }			// 報酬3
	public int Treasure_Reware3TemplateID { get; private set; }	// 報酬3テンプレートID
	public int Treasure_Reware3Num { get; private set; }			// 報酬3付加値
	public QuestDefine.EReward Treasure_Reware4 { get; private set; }			// 報酬4
	public int Treasure_Reware4TemplateID { get; private set; }	// 報酬4テンプレートID
	public int Treasure_Reware4Num { get; private set; }			// 報酬4付加値

	// 通常イベント
	//クリア条件
	public ENormalEventType NormalEvent_Type { get; private set; }					// 通常イベントのタイプ

	public ENormalEventBombCorrect NormalEvent_Bomb_Correct { get; private set; }	// 通常イベントタイプが爆弾の時、左右どちらが正解か
	public bool NormalEvent_ShortCut_Correct { get; private set; }					// 通常イベントタイプがショートカットの時、正解かどうか

	public int NormalEvent_EnemySilhouette { get; private set; }					// 君主チャレンジに出てくる敵のシルエット情報

	/// <summary>
	/// Holds the raw EventValue of an EVENTSEARCH hex.
	/// </summary>
	public int NormalEvent_Chara_EventID { get; private set; }						// キャラクターリタイアイベント状態を取得するためのイベントID

	/// <summary>
	/// Rank is the low byte of EventValue and Index is the next byte. For example, 0x0305 gives
	/// Rank 5 and Index 3.
	/// </summary>
	public int NormalEvent_Debri_Rank { get; private set; }							// がれきクリア時使用するランク情報
	public int NormalEvent_Debri_Index { get; private set; }						// がれきクリア時使用するインデックス情報

	// StoryRoomID情報
	public int RoomIndex
	{
		get
		{
			return m_MFAData.EventRoom_RoomIndex;
		}
	}
	
	// 走査したい
	public int HexIndex
	{
		get
		{
			return m_RocMissionHex.HexIndex;
		}
	}

	// Missionの情報
	public int Event
	{
		get
		{
			return m_RocMissionHex.Event;
		}
	}

	public int EventCount
	{
		get
		{
			return m_RocMissionHex.EventCount;
		}
	}

	/// <summary>
	/// True once the server reports at least one count for the hex event.
	/// </summary>
	public bool IsEventDone
	{ 
		get
		{
			return (EventCount > 0) ? true : false;
		}
	}

	public int EventValue
	{
		get
		{
			return m_RocMissionHex.EventValue;
		}
	}

	public RocMissionRoom[] RoomList
	{
		get
		{
			return m_RocMissionHex.RoomList;
		}
	}

	public bool IsExistRoom
	{
		get
		{
			// Also false for a null list, so IsRoomDone never indexes an empty array.
			return (RoomList != null && RoomList.Length > 0);
		}
	}

	public bool IsRoomDone
	{
		get
		{
			// Only the first room's Count is checked, which matches CheckRoom using only
			// RoomList[0].
			return (IsExistRoom && RoomList[0].Count > 0);
		}
	}

	/// <summary>
	/// Read live from the last room row that CheckRoom loaded.
	/// </summary>
	public bool IsDispensable
	{ 
		get{ return m_MFAData.EventRoom_isDispensable; }
	}

	// 呼び出し元のタイプ
	// 0:MissionFloor
	// 1:nortabex作成用
	public int CallType { get; private set; }

	/// <summary>
	/// Only rooms and last rooms with a room list can be weak. Anything else returns false before
	/// any table lookup.
	/// </summary>
	public bool IsWeakRoom
	{
		get
		{
			if (Type != EType.eRoom && Type != EType.eLastRoom)
			{
				return false;
			}

			if (m_RocMissionHex.RoomList == null || m_RocMissionHex.RoomList.Length == 0)
			{
				return false;
			}

			// 弱い部屋かどうか、イベント管理内のリストから検索
			if (m_MFAData.isCampaign == false)
			{
				Tm_mission_event_room_list tmMissionEventRoomList =
					ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomList(
						m_MFAData.EventRoom_MissionScenarioID
						, m_MFAData.EventRoom_Floor
						, RoomIndex);

				// A no_weak value of 0 marks the room as weak. Any other value marks it as not
				// weak.
				return (tmMissionEventRoomList.no_weak == 0) ? true : false;

			}
			else
			{
				Tm_campaign_mission_event_room_list tm_campaign_mission_event_room_list =
					ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionEventRoomList(
						m_MFAData.EventRoom_MissionScenarioID
						, m_MFAData.EventRoom_Floor
						, RoomIndex);

				return (tm_campaign_mission_event_room_list.no_weak == 0) ? true : false;
			}




		}
	}

	/// <summary>
	/// Returns 0 when the enemy table has no row for enemyID. Otherwise returns that row's
	/// silhouette.
	/// </summary>
	public int GetEnemySilhouetteID(int enemyID)
	{
		Tm_mission_enemy_list tmMissionEnemyList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy(enemyID);

		if (tmMissionEnemyList == null)
		{
			return 0;
		}

		return tmMissionEnemyList.silhouette;

	}


	/// <summary>
	/// Maps the classified Type to the field visual. Stairs and rooms are refined by Stairs_Type
	/// and Room_Dir.
	/// </summary>
	public MissionFieldDefine.EFieldType GetFieldType()
	{
		switch (Type)
		{
			case EType.eBranch:
				return MissionFieldDefine.EFieldType.eJunction;
			case EType.eLastRoom:
				return MissionFieldDefine.EFieldType.eGoal;
			case EType.eStairs:
				// Any stairs type other than eDown, including eHorizon, shows as up stairs.
				return (Stairs_Type == EStairsType.eDown) ? MissionFieldDefine.EFieldType.eStairDown : MissionFieldDefine.EFieldType.eStairUp;
			case EType.eRoom:
				switch (Room_Dir)
				{
					case MissionFloorArea.ERoomDir.eLeft:
					// The default arm sits with eLeft, so an out-of-range door value shows as a
					// left door.
					default:
						return MissionFieldDefine.EFieldType.eDoorL;
					case MissionFloorArea.ERoomDir.eRight:
						return MissionFieldDefine.EFieldType.eDoorR;
					case MissionFloorArea.ERoomDir.eLeftMark1:
						return MissionFieldDefine.EFieldType.eDoorL_Mk1;
					case MissionFloorArea.ERoomDir.eRightMark1:
						return MissionFieldDefine.EFieldType.eDoorR_Mk1;
					case MissionFloorArea.ERoomDir.eLeftMark2:
						return MissionFieldDefine.EFieldType.eDoorL_Mk2;
					case MissionFloorArea.ERoomDir.eRightMark2:
						return MissionFieldDefine.EFieldType.eDoorR_Mk2;
					// A centre door uses the goal visual, the same as a last room.
					case MissionFloorArea.ERoomDir.eCenter:
						return MissionFieldDefine.EFieldType.eGoal;
				}
		}
		// Reached for eNone, eEnemy, eTreasure and eNormalEvent.
		return MissionFieldDefine.EFieldType.ePassage;
	}

	// 敵IDを取得
	public int GetEnemyId()
	{
		// Returns 0 whenever the hex has no battle. A 0 enemy ID therefore means no enemy.
		switch (Type)
		{
			case EType.eLastRoom:
				// An event-only last room returns 0, even though EventRoom_EnemyID is read for
				// every other last room type.
				return (LastRoom_Type == ELastRoomType.eEvent) ? 0 : LastRoom_Battle_EnemyGroupID;
			case EType.eRoom:// 部屋
				// Camp and shortcut rooms fall through to the final return 0.
				if ((Room_Type == ERoomType.eBattle) || (Room_Type == ERoomType.eEventBattle))// CAMP4～台詞無し
				{
					return Room_Battle_EnemyGroupID;
				}
				else if (Room_Type == ERoomType.eClearEvent)
				{
					// An event-only clear room returns 0. Battle and event-battle clear rooms
					// return the shared enemy ID.
					return (Room_ClearEvent_Type == ERoomClearEventType.eEvent) ? 0 : Room_ClearEvent_EnemyGroupID;
				}
				break;
			case EType.eEnemy:// 敵
				return Enemy_EnemyGroupID;
			case EType.eNormalEvent:// センサー（敵）
				// Every normal event subtype, not only sensors, asks the floor manager for the
				// sensor enemy. This depends on GameMng's current mission.
				return GameMng.Inst.MissionInfo.FloorMng.GetSensorEnemyID();
		}
		return 0;
	}

	// イベントIDを取得
	public int GetEventId()
	{
		// For last rooms that include a battle, this returns the after-battle event ID rather than
		// the pre-battle EventRoom_EventID. Normal events and unmatched types return 0.
		switch (Type)
		{
			case EType.eLastRoom:
				switch (LastRoom_Type)
				{
					case ELastRoomType.eEvent:
						return LastRoom_Event_EventID;
					case ELastRoomType.eBattle:
					case ELastRoomType.eEventBattle:
					case ELastRoomType.eEventBattleWinEvent:
					case ELastRoomType.eEventBattleLoseEvent:
					case ELastRoomType.eEventBattleEvent:
						// Any LastRoom_Type not listed here leaves the switch and returns 0.
						return LastRoom_Event_AfterEventID;
				}
				break;

			case EType.eRoom:// 部屋
				switch (Room_Type)
				{
					case ERoomType.eEvent:// CAMP4～台詞無し
						return Room_Event_EventID;
					case ERoomType.eBattle:
					case ERoomType.eEventBattle:// CAMP4～台詞無し
						// Battle rooms report the event that follows the battle, not
						// EventRoom_EventID.
						return Room_Battle_EnemyEventID;
					case ERoomType.eClearEvent:
						return Room_ClearEvent_EventID;
				}
				break;

			case EType.eEnemy:// 敵
				return Enemy_EnemyEventID;

			case EType.eNormalEvent:// 通常イベント
				break;
		}
		return 0;
	}


	// ダンプ
	public void Dump(ref string str)
	{
		// Appends to the caller's string, one "name : value" line per entry, so repeated calls add
		// to what is already there.
		str += "CallType                      : " + CallType + "\n";
		str += "\n";
		str += "Floor                         : " + m_RocMission.Floor + "\n";
		str += "Index                         : " + m_RocMission.HexIndex + "\n";
		str += "State                         : " + m_RocMission.State + "\n";
		str += "\n";
		str += "Event                         : " + Event + "\n";
		str += "EventCount                    : " + EventCount + "\n";
		str += "EventValue                    : " + EventValue + "\n";
		str += "IsExistRoom                   : " + IsExistRoom + "\n";
		str += "\n";
		str += "Type                          : " + Type + "\n";

		// 最終部屋
		if (Type == EType.eLastRoom)
		{
			str += "LastRoom_Type                 : " + LastRoom_Type + "\n";
			str += "LastRoom_Battle_EnemyGroupID  : " + LastRoom_Battle_EnemyGroupID + "\n";
			str += "LastRoom_Event_EventID        : " + LastRoom_Event_EventID + "\n";
		}
		// 階段
		str += "Stairs_Type                   : " + Stairs_Type + "\n";

		// 部屋
		if (Type == EType.eRoom)
		{
			str += "Room_Dir                      : " + Room_Dir + "\n";
			str += "Room_Type                     : " + Room_Type + "\n";
			str += "Room_Battle_EnemyGroupID      : " + Room_Battle_EnemyGroupID + "\n";
			str += "Room_Battle_EnemyEventType    : " + Room_Battle_EnemyEventType + "\n";
			str += "Room_Event_EventID            : " + Room_Event_EventID + "\n";
			str += "Room_ClearEvent_Type          : " + Room_ClearEvent_Type + "\n";
			str += "Room_ClearEvent_EnemyGroupID  : " + Room_ClearEvent_EnemyGroupID + "\n";
			str += "Room_ClearEvent_EventID       : " + Room_ClearEvent_EventID + "\n";
		}

		// 分岐
		str += "Branch_Type                   : " + Branch_Type + "\n";
		str += "Branch_Correct                : " + Branch_Correct + "\n";
		str += "Branch_IsCoin\t\t\t\t  : " + Branch_IsCoin + "\n";

		// 敵
		str += "Enemy_EnemyGroupID            : " + Enemy_EnemyGroupID + "\n";
		str += "Enemy_EnemyEvent              : " + Enemy_EnemyEvent + "\n";
		str += "Enemy_EnemyEventID            : " + Enemy_EnemyEventID + "\n";

		// 宝箱
		str += "Treasure_Reware1              : " + Treasure_Reware1 + "\n";
		str += "Treasure_Reware2              : " + Treasure_Reware2 + "\n";
		str += "Treasure_Reware3              : " + Treasure_Reware3 + "\n";
		str += "Treasure_Reware4              : " + Treasure_Reware4 + "\n";

		// 通常イベント
		str += "NormalEvent_Type              : " + NormalEvent_Type + "\n";
		str += "NormalEvent_Bomb_Correct      : " + NormalEvent_Bomb_Correct + "\n";
		str += "NormalEvent_ShortCut_Correct  : " + NormalEvent_ShortCut_Correct + "\n";
	}

	/// <summary>
	/// Builds the listing into a local string and returns nothing.
	/// </summary>
	public void Dump()
	{
		string str = string.Empty;
		Dump(ref str);
	}


	#region 非公開メソッド

	// コンストラクタ
	public MissionFloorArea()
	{
		// Runs only Reset, so Type is eNone, CallType is 0 and the data fields stay null.
		Reset();
	}





	// コンストラクタ
	public MissionFloorArea(int callType, RocMission rocMission, RocMissionHex rocMissionHex)
	{
		// 呼び出し元のタイプ
		CallType = callType;


		// Reset runs before any classification, so a hex that matches no case keeps Type eNone.
		Reset();

		m_RocMission = rocMission;
		m_RocMissionHex = rocMissionHex;

		// Quest info is looked up in this order: the global quest manager, then the player's
		// campaign, then the quest of the mission in progress.
		QuestInfo questInfo = QuestInfoMng.Inst.GetQuestInfo(rocMission.QuestTemplateId);


		if (questInfo == null)
		{
			questInfo = GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(rocMission.QuestTemplateId);

			if (questInfo == null)
			{
				questInfo = GameMng.Inst.MissionInfo.QuestInfo;
			}
		}

		// tm_から情報をもらうのと、server(rocMission)からもらうデータを混ぜ込む
		m_MFAData = MFAData.Create(questInfo);
		// 現在のFloorを出す
		m_MFAData.GetTmMissionFloorList(rocMission.Floor);

		// 通路は最初のデータだから一番良いところに持っていってあげる
		PassageVariation = m_MFAData.Floor_Type;




		// Room持ってますか
		if (CheckRoom(rocMissionHex, rocMission) == true)
		{
			// A non-empty room list takes precedence, so the hex Event code is never looked at for
			// room hexes.
			return;// 部屋関係ならOKです
		}


		// 各項目のチェック
		switch ((EventData.EventType)rocMissionHex.Event)
		{
			// とりあえず何もしないイベント
			// 終了条件が失敗の場合
			case EventData.EventType.NONE:

				// A NONE event becomes a failed, event-only last room only in the last area.
				// Anywhere else Type stays eNone.
				if (false == CheckLastArea(rocMission))
				{
					// dummyが来ちゃった場合
					return;
				}

				// FLOORを見ても何もすることがない、ButtleCheckの所でDEAD扱い
				SetFailedEventLastRoom();


				break;

			// 階段
			case EventData.EventType.FLOORCHANGE:
				Type = EType.eStairs;
				// Up or down comes from the floor's level direction, not from the hex itself.
				Stairs_Type = (EStairsType)m_MFAData.Mission_LevelDirection;
				break;

			// 小部屋
			case EventData.EventType.ROOM:
				// A ROOM event without a room list, which CheckRoom rejected, keeps Type eNone.
				break;

			// 分岐（分岐地点に戻る）
			case EventData.EventType.BRANCH:
				Type = EType.eBranch;
				Branch_Type = EBranchType.eMoreExp;
				Branch_Return = EBranchReturn.eBranch;
				// For example, an EventValue of 9 (bits 3 and 0) gives right as correct and sets
				// IsCoin to true.
				Branch_Correct = (EBranchDir)(rocMissionHex.EventValue & 0x01);
				Branch_IsCoin = ((rocMissionHex.EventValue & 0x08) > 0 && (rocMissionHex.EventValue & 0x04) == 0);
				break;

			// 分岐（ボーナス）
			case EventData.EventType.BRANCH_BONUS:
				Type = EType.eBranch;
				// Branch_Return is not set here, so it keeps eStart, its default as the enum's
				// zero value.
				Branch_Type = EBranchType.eBonusRoot;
				Branch_Correct = (EBranchDir)(rocMissionHex.EventValue & 0x01);
				Branch_IsCoin = ((rocMissionHex.EventValue & 0x08) > 0 && (rocMissionHex.EventValue & 0x04) == 0);
				break;

			// 分岐（出発地点に戻る）
			case EventData.EventType.BRANCH_START:
				Type = EType.eBranch;
				Branch_Type = EBranchType.eMoreExp;
				Branch_Return = EBranchReturn.eStart;
				Branch_Correct = (EBranchDir)(rocMissionHex.EventValue & 0x01);
				Branch_IsCoin = ((rocMissionHex.EventValue & 0x08) > 0 && (rocMissionHex.EventValue & 0x04) == 0);
				break;

			// 敵
			case EventData.EventType.BATTLE:
				// マスの種類
				Type = EType.eEnemy;
				// データ取った場所から探す方法
				Tm_mission_event_battle_list tm = m_MFAData.GetTmMissionEventBattleList(rocMissionHex.EventValue);



				// 敵情報
				Enemy_EnemyGroupID = tm.enemy_id;
				// If the enemy table has no row, the silhouette stays 0.
				Tm_mission_enemy_list temp = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy(Enemy_EnemyGroupID);
				if (temp != null)
				{
					Enemy_EnemySilhouette = temp.silhouette;
				}

				// An event_id of 0 means there is no after-battle event. An event_occur value
				// outside ALL, WIN and LOSE leaves the event type unchanged but still stores the
				// ID.
				if (tm.event_id != 0)
				{
					switch ((ServerDefine.OCCUR_EVENT)tm.event_occur)
					{
						case ServerDefine.OCCUR_EVENT.ALL:
							Enemy_EnemyEvent = EEnemyEvent.eAfterBattle;
							break;

						case ServerDefine.OCCUR_EVENT.WIN:
							Enemy_EnemyEvent = EEnemyEvent.eAfterBattleWin;
							break;

						case ServerDefine.OCCUR_EVENT.LOSE:
							Enemy_EnemyEvent = EEnemyEvent.eAfterBattleLose;
							break;
					}
					Enemy_EnemyEventID = tm.event_id;
				}
				else
				{
					Enemy_EnemyEvent = EEnemyEvent.eNone;
					Enemy_EnemyEventID = 0;
				}
				break;

			// 宝箱
			case EventData.EventType.TREASURE:
				// マスの種類
				Type = EType.eTreasure;
				// データ取った場所から探す方法
				Tm_mission_event_treasure_list tm2 = m_MFAData.GetTmMissionEventTreasure(rocMissionHex.EventValue);



				// 報酬1
				Treasure_Reware1 = GetTreasureReward(tm2.type_0, tm2.template_id_0);
				Treasure_Reware1TemplateID = tm2.template_id_0;
				Treasure_Reware1Num = tm2.value_0;

				// 報酬2
				Treasure_Reware2 = GetTreasureReward(tm2.type_1, tm2.template_id_1);
				Treasure_Reware2TemplateID = tm2.template_id_1;
				Treasure_Reware2Num = tm2.value_1;

				// 報酬3
				Treasure_Reware3 = GetTreasureReward(tm2.type_2, tm2.template_id_2);
				Treasure_Reware3TemplateID = tm2.template_id_2;
				Treasure_Reware3Num = tm2.value_2;

				// 報酬4
				Treasure_Reware4 = GetTreasureReward(tm2.type_3, tm2.template_id_3);
				Treasure_Reware4TemplateID = tm2.template_id_3;
				Treasure_Reware4Num = tm2.value_3;
				break;

				// ログに出る文字：スナイプ
			case EventData.EventType.EVENTHUNT:
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eRubble;

				// 敵情報は取得しない


				// がれきクリア時使用するランク情報
				NormalEvent_Debri_Rank
					= (rocMissionHex.EventValue & 0x00ff);

				// がれきクリア時使用するインデックス情報
				NormalEvent_Debri_Index
					= (rocMissionHex.EventValue & 0xff00) >> 8;
				// No enemy data is loaded for rubble. Only the two packed bytes are stored.
				break;


			// ログに出る文字：ハバク
			case EventData.EventType.ABILITY_RESET:
				// エレメント消滅
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eBomb;
				// The raw EventValue is cast with no range check.
				NormalEvent_Bomb_Correct = (ENormalEventBombCorrect)(rocMissionHex.EventValue);
				break;


			// ログに出る文字：拾得
			case EventData.EventType.ITEM:
				// 拡張枠空き
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eHole;
				break;


			// ログに出る文字：サーチ
			case EventData.EventType.CARD:
				// カード情報表示
				// マスの種類
				Type = EType.eNormalEvent;
				// Nothing else is set here, since GetEnemyId fetches the sensor enemy from the
				// floor manager when needed.
				NormalEvent_Type = ENormalEventType.eSensor;

				// ヘルパー内で処理するからしない
				break;


			// ログに出る文字なし
			case EventData.EventType.MAP:
				// 特殊面遷移
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eShortCut;
				// ショートカットに成功したか
				NormalEvent_ShortCut_Correct = (rocMissionHex.EventValue > 0) ? true : false;
				break;


			// ログに出る文字：食事
			case EventData.EventType.FEVER:
				// 出費HP底上げ
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eFood;
				break;


			// ログに出る文字なし
			case EventData.EventType.EVENTSEARCH:
				// イベント君主
				// マスの種類
				Type = EType.eNormalEvent;
				NormalEvent_Type = ENormalEventType.eChara;
				// 君主タイプ
				NormalEvent_Chara_EventID = rocMissionHex.EventValue;
				break;
		}
	}

	// リセット
	private void Reset()
	{
		// イベント
		Type = EType.eNone;

		// 通路を置く位置情報
		PassageVariation = MissionFieldDefine.GetPassageVar();
	}

	// 宝箱獲得出力の変換
	private QuestDefine.EReward GetTreasureReward(int type, int id)
	{

		// A direct cast, so the table's reward type integers must follow QuestDefine.EReward's
		// order.
		return (QuestDefine.EReward)type;
	}


	/// <summary>
	/// True when both the floor and the hex index, each plus one, reach the mission's floor and
	/// step counts. For example, with Mission_Floor 3 and Mission_Step 10, floor 2 at hex 9
	/// qualifies, and so does any larger floor or hex.
	/// </summary>
	private bool CheckLastArea(RocMission rocMission)
	{
		// 最終マスに来ているかどうか 大きいタイプのクエストはFloor数が大きくてほしも隣り合っているので！
		if ((rocMission.Floor + 1 >= m_MFAData.Mission_Floor)
			&& (rocMission.HexIndex + 1 >= m_MFAData.Mission_Step))
		{
			return true;
		}

		return false;
	}

	private void SetFailedEventLastRoom()
	{
		// Only Type and LastRoom_Type are set. All IDs come from whatever m_MFAData holds.
		Type = EType.eLastRoom;
		LastRoom_Type = ELastRoomType.eEvent;
	}

	/// <summary>
	/// Returns false only for a null or empty room list. Once a room exists it classifies the hex
	/// and always returns true.
	/// </summary>
	private bool CheckRoom(RocMissionHex rocMissionHex, RocMission rocMission)
	{
		// 部屋のデータがない場合はDummyなのでダメです
		if (rocMissionHex.RoomList == null)
		{
			return false;
		}

		// 部屋情報の数がおかしくてもダメです
		if (rocMissionHex.RoomList.Length <= 0)
		{
			return false;
		}

		// 部屋しかないので最初のやつスタイルのソースを
		RocMissionRoom rocMissionRoom = rocMissionHex.RoomList[0];

		// まずは最新のを↑のデータから取得する
		m_MFAData.GetTmMissionEventRoomList(rocMission.Floor, rocMissionRoom.RoomIndex);

		// 敵のグループIDが入っていたらTAMPさん取っちゃう
		if (m_MFAData.EventRoom_EnemyID != 0)
		{
			// An enemy lookup that finds nothing leaves all three silhouettes at 0.
			Tm_mission_enemy_list temp = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy(m_MFAData.EventRoom_EnemyID);
			if (temp != null)
			{
				LastRoom_Battle_EnemySilhouette = temp.silhouette;
				Room_ClearEvent_EnemySilhouette = temp.silhouette;
				Room_Battle_EnemySilhouette = temp.silhouette;
			}
		}

		// 最後の部屋か
		if (CheckLastArea(rocMission))
		{
			// 最終面
			Type = EType.eLastRoom;
			// Starts from no flags so that the exact comparisons below work.
			LastRoom_Flg = 0;

			if (m_MFAData.EventRoom_EventID != 0)
			{
				// A pre-battle event sets the event flag.
				LastRoom_Flg |= ELastRoomFlg.eEventFlg;
			}

			if (m_MFAData.EventRoom_EnemyID != 0)
			{
				LastRoom_Flg |= ELastRoomFlg.eBattleFlg;

				if (m_MFAData.EventRoom_AfterEventID != 0)
				{
					// An after-event with an enemy also sets the event flag. So battle plus
					// after-event counts the same as event plus battle.
					LastRoom_Flg |= ELastRoomFlg.eEventFlg;
				}

			}


			// Win and lose bits are added even when there is no enemy. Such combinations then
			// match none of the cases below.
			if (m_MFAData.EventRoom_AfterEventID != 0)
			{
				switch ((ServerDefine.OCCUR_EVENT)m_MFAData.EventRoom_AfterEventOccur)
				{
					case ServerDefine.OCCUR_EVENT.ALL:
						LastRoom_Flg |= ELastRoomFlg.eWinAfterEventFlg;
						LastRoom_Flg |= ELastRoomFlg.eLoseAfterEventFlg;
						break;

					case ServerDefine.OCCUR_EVENT.WIN:
						LastRoom_Flg |= ELastRoomFlg.eWinAfterEventFlg;
						break;

					case ServerDefine.OCCUR_EVENT.LOSE:
						LastRoom_Flg |= ELastRoomFlg.eLoseAfterEventFlg;
						break;
				}
			}



			// Example: enemy present, no pre-battle event, after-event with WIN gives 1|2|4 = 7,
			// which is eEventBattleWinEvent. Any combination not listed, such as 0 or 14, leaves
			// LastRoom_Type at its default, eBattle.
			if (LastRoom_Flg == (ELastRoomFlg.eBattleFlg))
			{
				LastRoom_Type = ELastRoomType.eBattle;
			}
			else if (LastRoom_Flg == (ELastRoomFlg.eEventFlg))
			{
				LastRoom_Type = ELastRoomType.eEvent;
			}
			else if (LastRoom_Flg == (ELastRoomFlg.eBattleFlg | ELastRoomFlg.eEventFlg))
			{
				LastRoom_Type = ELastRoomType.eEventBattle;
			}
			else if (LastRoom_Flg == (ELastRoomFlg.eBattleFlg | ELastRoomFlg.eEventFlg | ELastRoomFlg.eWinAfterEventFlg))
			{ 
				LastRoom_Type = ELastRoomType.eEventBattleWinEvent;
			}
			else if (LastRoom_Flg == (ELastRoomFlg.eBattleFlg | ELastRoomFlg.eEventFlg | ELastRoomFlg.eLoseAfterEventFlg))
			{ 
				LastRoom_Type = ELastRoomType.eEventBattleLoseEvent;
			}
			else if (LastRoom_Flg == (ELastRoomFlg.eBattleFlg | ELastRoomFlg.eEventFlg | ELastRoomFlg.eWinAfterEventFlg | ELastRoomFlg.eLoseAfterEventFlg))
			{ 
				LastRoom_Type = ELastRoomType.eEventBattleEvent;
			}

			return true;

		}
		else
		{
			// 部屋
			Type = EType.eRoom;

			// イベントタイプ？
			switch ((ServerDefine.MISSION_EVENT_TYPE)m_MFAData.EventRoom_EventType)
			{
				// クリア条件のある部屋
				case ServerDefine.MISSION_EVENT_TYPE.CLEAR:
					{
						// A CLEAR room becomes a clear-condition room only if MFAData recognises
						// its event ID or its enemy ID as a clear condition. Otherwise it is
						// handled as an ordinary room.
						bool Clear = false;
						// イベントのクリア条件チェック 0は使用しない
						if (m_MFAData.IsClaerEventId(m_MFAData.EventRoom_EventID) == true)
						{
							Clear = true;
						}
						// 敵のクリア条件チェック
						else if (m_MFAData.IsClearEnemyId(m_MFAData.EventRoom_EnemyID) == true)
						{
							Clear = true;
						}

						// CLEARにてクリア条件の場合
						if (Clear == true)
						{
							// If both IDs are 0, Room_ClearEvent_Type keeps its default, eBattle.
							Room_Type = ERoomType.eClearEvent;
							// フラグの中を見る
							if (m_MFAData.EventRoom_EnemyID != 0 && m_MFAData.EventRoom_EventID != 0)
							{
								// 0,0では駄目!!
								Room_ClearEvent_Type = ERoomClearEventType.eEventBattle;
							}
							else if (m_MFAData.EventRoom_EnemyID != 0)
							{
								Room_ClearEvent_Type = ERoomClearEventType.eBattle;
							}
							else if (m_MFAData.EventRoom_EventID != 0)
							{
								Room_ClearEvent_Type = ERoomClearEventType.eEvent;
							}

							if (m_MFAData.EventRoom_AfterEventID != 0)
							{
								switch ((ServerDefine.OCCUR_EVENT)m_MFAData.EventRoom_AfterEventOccur)
								{
									case ServerDefine.OCCUR_EVENT.ALL:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattle;
										break;

									case ServerDefine.OCCUR_EVENT.WIN:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattleWin;
										break;

									case ServerDefine.OCCUR_EVENT.LOSE:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattleLose;
										break;
								}
							}
							else
							{
								// Without an after-event the type is reset to eNone, whatever the
								// occur value is.
								Room_Battle_EnemyEventType = ERoomEnemyEvent.eNone;
							}
						}
						else// それ以外の普通の部屋
						{
							// フラグの中を見る
							if (m_MFAData.EventRoom_EnemyID != 0 && m_MFAData.EventRoom_EventID != 0)
							{
								// 0,0では駄目!!
								Room_Type = ERoomType.eEventBattle;
							}
							else if (m_MFAData.EventRoom_EnemyID != 0)
							{
								Room_Type = ERoomType.eBattle;
							}
							else if (m_MFAData.EventRoom_EventID != 0)
							{
								// If both IDs are 0, none of these branches runs and Room_Type
								// keeps its default, eBattle.
								Room_Type = ERoomType.eEvent;
							}


							// 戦闘後のイベントがあるかを見てくる
							if (m_MFAData.EventRoom_AfterEventID != 0)
							{
								switch ((ServerDefine.OCCUR_EVENT)m_MFAData.EventRoom_AfterEventOccur)
								{
									case ServerDefine.OCCUR_EVENT.ALL:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattle;
										break;

									case ServerDefine.OCCUR_EVENT.WIN:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattleWin;
										break;

									case ServerDefine.OCCUR_EVENT.LOSE:
										Room_Battle_EnemyEventType = ERoomEnemyEvent.eAfterBattleLose;
										break;
								}
							}
							else
							{
								// Same after-event mapping as for clear rooms, applied to ordinary
								// rooms.
								Room_Battle_EnemyEventType = ERoomEnemyEvent.eNone;
							}
						}
					}
					break;

				// 城内の城
				case ServerDefine.MISSION_EVENT_TYPE.CAMP:
					// Camp and shortcut rooms set only Room_Type. GetEnemyId and GetEventId return
					// 0 for them.
					Room_Type = ERoomType.eCamp;
					break;

				// ショートカット出来る城内の城
				case ServerDefine.MISSION_EVENT_TYPE.SHORTCUT:
					Room_Type = ERoomType.eShortCut;
					break;
			}

			// Event types other than CLEAR, CAMP and SHORTCUT leave Room_Type at eBattle but still
			// count as a room.
			return true;
		}
	}
	#endregion
}
