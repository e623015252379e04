/*
 * Runs the floor side of a mission through three network requests, each sending the quest template
 * ID. Enter and Process set a cache flag on success. UpdateFloor then reads the mission and hex
 * info from the shared net cache and builds the current floor from the first current hex, so a
 * Process result shows up only after UpdateFloor is called. The backup floor fields carry a room
 * across a battle scene: SetBackupFloorArea runs before the battle and SetBattleEnd after it.
 */
using System;
using ZALDENEX.Net;

/// <summary>
/// ミッションのフロア管理。サーバーのミッション位置(RocMission)とマス(RocMissionHexinfo)から今いるマスを作り、
/// 歩く・イベントを進める要求を送る。PROCESS の結果はキャッシュに置き、UpdateFloor で今のマスに反映する。
/// </summary>
public class MissionFloorMng
{
	private MissionInfo m_Info;
	private bool m_isCache;

	public MissionFloorMng( MissionInfo info )
	{
		m_Info = info;
	}

	public RocMission Mission { get; private set; }
	/// <summary>今いるマス</summary>
	public MissionFloorArea CurrentFloor { get; private set; }
	/// <summary>戦闘に勝って戻ってきた部屋</summary>
	public MissionFloorArea LastFloor { get; private set; }
	/// <summary>戦闘に入った部屋(戦闘から戻るまで残す)</summary>
	public MissionFloorArea LastBattleFloor { get; private set; }
	/// <summary>最後に歩いた結果</summary>
	public RocMissionStep MissionStep { get; private set; }
	/// <summary>反映していない PROCESS の結果があるか</summary>
	public bool isRoCache { get { return m_isCache; } }

	public QuestInfo GetQuestInfo()
	{
		return m_Info.QuestInfo;
	}

	/// <summary>ミッションに入る。成功したら今のマスができている。</summary>
	public void RequestEnter( Action<bool> didEnd )
	{
		ReqApiMissionEnter req = (ReqApiMissionEnter)NetCommand.REQ_API_MISSION_ENTER.ToRequest();
		req.quest_template_id = GetQuestInfo().ID;
		ZALDENEXNetAPI.Send( req, success => {
			// The flag is set here so that the UpdateFloor call just below reads the fresh cache.
			// didEnd gets true only if the send succeeded and a current floor exists.
			m_isCache = success;
			didEnd( success && UpdateFloor() );
		} );
	}

	/// <summary>1歩進む要求(結果は MissionStep)</summary>
	public void PreRequestStepMission( Action<bool> didEnd )
	{
		ReqApiMissionStep req = (ReqApiMissionStep)NetCommand.REQ_API_MISSION_STEP.ToRequest();
		req.quest_template_id = GetQuestInfo().ID;
		ZALDENEXNetAPI.Send( req, success => {
			if( success )
			{
				// The step result is read from the shared cache only on success. On failure the
				// previous MissionStep stays.
				MissionStep = Caches[ServerClassCode.RocMissionStep] as RocMissionStep;
			}
			didEnd( success );
		} );
	}

	/// <summary>マスのイベントを進める要求。結果は次の UpdateFloor で反映する。</summary>
	public void RequestProcessToCache( bool isRoom, bool isWin, Action<bool> didEnd )
	{
		ReqApiMissionProcess req = (ReqApiMissionProcess)NetCommand.REQ_API_MISSION_PROCESS.ToRequest();
		req.quest_template_id = GetQuestInfo().ID;
		// The branch direction held in MissionInfo is sent with every process request.
		req.select = (int)m_Info.selectBrunchDir;
		req.is_room = isRoom ? 1 : 0;
		req.is_win = isWin ? 1 : 0;
		ZALDENEXNetAPI.Send( req, success => {
			// Caching counts only if the reply also left a mission object in the cache. After a
			// reply without one, UpdateFloor changes nothing.
			m_isCache = success && Caches[ServerClassCode.RocMission] != null;
			// 部屋の戦闘: コロシアムと同じくバトルシーンがその結果を再生する
			RocColosseumBattle battle = success ? Caches.LastResultBase.Find( ServerClassCode.RocColosseumBattle ) as RocColosseumBattle : null;
			if( battle != null )
			{
				// A room battle result is handed to the colosseum manager with the colosseum flag
				// cleared.
				GameMng.Inst.isColosseumBattle = false;
				GameMng.Inst.ColosseumMng.UpdateFrom( battle );
			}
			// didEnd may be null for this request, so it is checked before the call.
			if( didEnd != null )
			{
				didEnd( success );
			}
		} );
	}

	/// <summary>キャッシュした結果を今のマスにする。今のマスがあれば true。</summary>
	public bool UpdateFloor()
	{
		if( m_isCache )
		{
			// The flag is cleared first, so a second call without a new reply keeps the current
			// floor instead of rebuilding it.
			m_isCache = false;
			Mission = Caches[ServerClassCode.RocMission] as RocMission;
			RocMissionHexinfo hexInfo = Caches[ServerClassCode.RocMissionHexinfo] as RocMissionHexinfo;
			// If the mission is missing, or the hex list is missing or empty, CurrentFloor keeps
			// its previous value and the return value reflects that old floor.
			if( Mission != null && hexInfo != null && hexInfo.Current != null && hexInfo.Current.Length > 0 )
			{
				CurrentFloor = new MissionFloorArea( 0, Mission, hexInfo.Current[0] );
			}
		}
		return CurrentFloor != null;
	}

	public void SetBackupFloorArea()
	{
		LastBattleFloor = CurrentFloor;
	}

	public void CleanBackupFloorBattleArea()
	{
		LastBattleFloor = null;
		LastFloor = null;
	}

	/// <summary>戦闘から戻った。勝ったら戦闘の部屋を踏破済みとして残し、負けたら戦闘の部屋を残す(放棄として扱う)。</summary>
	public void SetBattleEnd( bool isWin )
	{
		// On a win, LastFloor becomes the battle room and LastBattleFloor is cleared. On a loss,
		// LastFloor is cleared and LastBattleFloor stays until CleanBackupFloorBattleArea is
		// called.
		LastFloor = isWin ? LastBattleFloor : null;
		if( isWin )
		{
			LastBattleFloor = null;
		}
	}

	public bool IsMissionStateClear()
	{
		QuestInfo info = GetQuestInfo();
		return info != null && info.QuestState == QuestDefine.EState.eClear;
	}

	/// <summary>最後のコイントスが当たったか</summary>
	public bool IsCoinTossSuccess()
	{
		RocMissionEventJunction junction = Caches[ServerClassCode.RocMissionEventJunction] as RocMissionEventJunction;
		// Any nonzero answer counts as a hit. A missing cached junction result counts as a miss.
		return junction != null && junction.Answer != 0;
	}

	/// <summary>最後の1歩でサブクエストが発生したか</summary>
	public bool IsNewSpecialQuest()
	{
		return MissionStep != null && MissionStep.SubquestList != null && MissionStep.SubquestList.Length > 0;
	}

	/// <summary>センサーに映る敵: 今のフロアで敵のいる最初の部屋の敵グループ(いなければ0)</summary>
	public int GetSensorEnemyID()
	{
		if( Mission == null ) return 0;
		// Rooms come from the master data for the mission's scenario and floor. Array.Find returns
		// the first room, in table order, whose enemy ID is nonzero.
		Tm_mission_event_room_list[] rooms = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomListAry( Mission.MissionScenarioId, Mission.Floor );
		Tm_mission_event_room_list room = rooms != null ? Array.Find( rooms, r => r.enemy_id != 0 ) : null;
		return room != null ? room.enemy_id : 0;
	}

	/// <summary>
	/// Every read goes to the single shared cache, so the values seen here are whatever the latest
	/// reply left there.
	/// </summary>
	private NetCaches Caches { get { return ZALDENEXNetManager.SharedInstance.NetCaches; } }
}
