/*
 * Marks the end of the battle log, passing a null log entry to the base class because an end event
 * carries no data.
 */
using UnityEngine;
using BattleDefine;

public class BattleLogInfoEnd : IBattleLogInfo
{
	public BattleLogInfoEnd()
	: base( EBattleEvent.eEnd , null )
	{
	}
}
