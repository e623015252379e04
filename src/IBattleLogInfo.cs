using UnityEngine;
using BattleDefine;

/// <summary>
/// バトルログのイベント基底. Each event keeps its kind and the log line it was made from (null
/// for the end event).
/// </summary>
public abstract class IBattleLogInfo
{
	public EBattleEvent BattleEvent { get; private set; }
	protected IBattleLogData LogData { get; private set; }

	protected IBattleLogInfo( EBattleEvent battleEvent, IBattleLogData log )
	{
		BattleEvent	= battleEvent;
		LogData		= log;
	}

	/// <summary>バトルイベントの結果(結果を持たないイベントはNone)</summary>
	public virtual BattleLogInfoResult.EType GetBattleEventResult()
	{
		return BattleLogInfoResult.EType.None;
	}

	public virtual void Dump()
	{
		Debug.Log( GetLogHeader() );
	}

	protected string GetLogHeader()
	{
		return "[BattleLog] " + BattleEvent.ToString() + "\n";
	}

	protected string GetLogLine( string text )
	{
		return "  " + text + "\n";
	}
}
