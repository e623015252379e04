/*
 * Stands for a poison event in the battle log, keeping the log data and reading the affected
 * player from it on demand.
 */
using UnityEngine;
using BattleDefine;

public class BattleLogInfoPoison : IBattleLogInfo
{
	public BattleLogInfoPoison( BattleLogData data )
	: base( EBattleEvent.ePoison , data )
	{
		m_Data = data;
	}

	private BattleLogData m_Data;

	public EBattlePlayer PlayerIdx{
		get{
			// This is read from the stored data on every call, not copied at construction.
			return m_Data.Player_Index;
		}
	}
}
