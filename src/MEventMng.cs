/// <summary>
/// ミッションのイベント管理。今いるマスからイベントを作って回し、部屋に入る・進める要求を送る。
/// </summary>
public class MEventMng
{
	private SceneMission m_Scene;
	private MissionUIManager m_UIMng;
	private MEventBase m_Event;
	private MissionData m_Data;

	/// <summary>今いるマス</summary>
	public MissionFloorArea Floor { get; private set; }
	/// <summary>最後の要求が失敗したか</summary>
	public bool isError { get; private set; }
	/// <summary>時間切れになったか</summary>
	public bool isTimeOut { get; set; }
	/// <summary>動いているイベント(無ければ null)</summary>
	public MEventBase Event { get { return m_Event; } }

	public MEventMng( SceneMission scene, MissionUIManager uiMng )
	{
		m_Scene = scene;
		m_UIMng = uiMng;
		// The returned-from-battle flag and battle quest ID live in this shared local game data
		// object, not in the manager itself.
		m_Data = ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
	}

	private MissionFloorMng FloorMng { get { return GameMng.Inst.MissionInfo.FloorMng; } }

	/// <summary>今のマスを取り込む(まだ結果が届いていなければ false)</summary>
	public bool UpdateFloor()
	{
		if( !FloorMng.UpdateFloor() )
		{
			return false;
		}
		// Floor is replaced only after the floor manager reports its result. The running event is
		// handed the new floor as well.
		Floor = FloorMng.CurrentFloor;
		if( m_Event != null )
		{
			m_Event.UpdateFloor( Floor );
		}
		return true;
	}

	/// <summary>今のマスのイベントを作って始める(扉・分岐・通路のイベントの無いマスは false)</summary>
	public bool StartEvent()
	{
		m_Event = CreateEvent( Floor );
		if( m_Event == null )
		{
			return false;
		}
		// Init must run before Start, and Start's result becomes StartEvent's result.
		m_Event.Init( this, m_UIMng );
		return m_Event.Start( Floor.Type );
	}

	/// <summary>イベントを1フレーム進める。終わったら成否をシーンに伝えて false。</summary>
	public bool Update()
	{
		if( m_Event == null )
		{
			return false;
		}
		if( m_Event.Update() )
		{
			return true;
		}
		// The event is cleared before the scene is told the outcome, so Event already reads null
		// while MissionSuccess or MissionFailed runs.
		MEventBase ev = m_Event;
		m_Event = null;
		if( ev.isSuccess )
		{
			ev.MissionSuccess( m_Scene );
		}
		else
		{
			ev.MissionFailed( m_Scene );
		}
		return false;
	}

	/// <summary>部屋に入る要求</summary>
	public void PushRoom()
	{
		PushProcess( true, false );
	}

	public void PushProcess( bool isRoom, bool isWin )
	{
		// isError is cleared before sending and set from the callback, so it reads false while the
		// request is pending. Callers watch the floor cache to know the request finished.
		isError = false;
		FloorMng.RequestProcessToCache( isRoom, isWin, success => { isError = !success; } );
	}

	/// <summary>部屋のイベントがミッションのクリア条件か</summary>
	public bool IsClearRoomEvent( MissionFloorArea floor )
	{
		// Last rooms always count; other rooms count only when their room type is eClearEvent.
		return floor.Type == MissionFloorArea.EType.eLastRoom || floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent;
	}

	/// <summary>部屋の戦闘がミッションのクリア条件か(最終部屋かクリアの状態になった)</summary>
	public bool IsClearBattleInRoom( MissionFloorArea floor )
	{
		// A last room always counts; otherwise it depends on whether the floor manager already
		// reports the mission state as clear.
		return floor.Type == MissionFloorArea.EType.eLastRoom || FloorMng.IsMissionStateClear();
	}

	public void SetReturnedBattle()
	{
		m_Data.IsReturnedBattle = true;
	}

	public bool IsReturnedBattle()
	{
		return m_Data.IsReturnedBattle;
	}

	/// <summary>戦闘の情報を消す</summary>
	public void ResetMissionBattle()
	{
		// Clears both the returned flag and the quest ID, and drops the floor manager's backed-up
		// battle area.
		m_Data.IsReturnedBattle = false;
		m_Data.BattleQuestID = 0;
		FloorMng.CleanBackupFloorBattleArea();
	}

	private MEventBase CreateEvent( MissionFloorArea floor )
	{
		switch( floor.Type )
		{
		case MissionFloorArea.EType.eBranch:
			return new MEventBrunch( floor, m_Scene.FieldMng, m_Scene.EffectMng, m_Scene.DirMng, m_Scene );
		case MissionFloorArea.EType.eRoom:
		case MissionFloorArea.EType.eLastRoom:
			// Only an ordinary room can be a camp; a last room with the camp type falls through to
			// the enemy checks.
			if( floor.Type == MissionFloorArea.EType.eRoom && floor.Room_Type == MissionFloorArea.ERoomType.eCamp )
			{
				return new MEventDoorCamp( floor, m_Scene.FieldMng );
			}
			if( floor.GetEnemyId() == 0 )
			{
				return new MEventDoor( floor, m_Scene.FieldMng );
			}
			// An event battle needs a non-zero event ID, plus either the event-battle room type or
			// the last room. Any other room with an enemy is an ordinary door battle; for example,
			// a last room with enemy 5 and event 0 becomes MEventDoorBattle.
			if( floor.GetEventId() != 0 && ( floor.Room_Type == MissionFloorArea.ERoomType.eEventBattle || floor.Type == MissionFloorArea.EType.eLastRoom ) )
			{
				return new MEventDoorEventBattle( floor, m_Scene.EffectMng, m_Scene );
			}
			return new MEventDoorBattle( floor, m_Scene.EffectMng, m_Scene );
		case MissionFloorArea.EType.eEnemy:
		case MissionFloorArea.EType.eTreasure:
		case MissionFloorArea.EType.eNormalEvent:
			return new MEventNormal( floor, m_Scene );
		default:
			// Any other floor type has no event here, so StartEvent returns false.
			return null;
		}
	}
}
