/*
 * Tracks mission-phase tutorial progress: a step number mirrored from TutorialMng, and a
 * MissionState that TutorialMng.EditDone and mission code set. After the tutorial ends, state
 * changes are ignored and state checks return false.
 */
using UnityEngine;
using ZALDENEX.Net;

public class MissionTutorialMng
{
	public enum MissionState
	{
		eNone,
		eStart,
		eRoom,
		eLastRoom,
		eComp,
		eEnd,
	};

	public int			TutorialStep{ get; private set; }

	MissionState		m_State;

	public MissionTutorialMng()
	{
		BootInit();
	}

	public void BootInit()
	{
		// Boot defaults before any server data is known: the step is eBeforeMission and the state
		// is eStart.
		TutorialStep = (int)TutorialDefine.ETutorialEvent.eBeforeMission;
		m_State = MissionState.eStart;
	}

	public void Init()
	{
		TutorialStep = TutorialMng.Inst.GetDone();
	}

	public void Done()
	{
		// Advances the local copy and the shared TutorialMng step together; Init re-reads the
		// shared value.
		TutorialStep++;
		TutorialMng.Inst.Done();
		string str = "[MissionTutorialMng] DoneStep : " +
					 ((TutorialDefine.ETutorialEvent)(TutorialStep - 1)).ToString()
					 + "\n[MissionTutorialMng] NextStep : " +
					 ((TutorialDefine.ETutorialEvent)TutorialStep).ToString();
	}

	public void SetMissionState()
	{
		// Moves to the next state in declaration order; called at eEnd, it yields a value that no
		// member names.
		SetMissionState( m_State + 1 );
	}

	public void SetMissionState( MissionState state )
	{
		if( TutorialMng.Inst.IsEnd ) return;	// チュートリアル終了後は何もしない
		m_State = state;
		// ログ
		string str = "[MissionTutorialMng] SetMissionState : " + m_State.ToString();
	}

	public int GetMissionState()
	{
		return (int)m_State;
	}

	public bool CheckMissionState( MissionState state )
	{
		if( TutorialMng.Inst.IsEnd ) return false;	// チュートリアル終了後は常に無視
		return m_State == state;
	}
}
