/*
 * Stands for a card entering the field. It copies the player and card index out of the log at
 * construction and can write them into a trace.
 */
using UnityEngine;
using BattleDefine;

public class BattleLogInfoEntree : IBattleLogInfo
{
	#region プロパティ
	/// プレイヤーIndex
	public EBattlePlayer PlayerIdx{ get; private set; }
	/// カードインデックス
	public int CardIdx{ get; private set; }
	/// <summary>
	/// Eventがエントリーか
	/// </summary>
	public bool isEntree
	{
		get{
			// This compares the event kind held by the base class with eCardIn, the kind this
			// constructor passes in.
			return (BattleEvent == EBattleEvent.eCardIn);
		}
	}
	#endregion // プロパティ
	public BattleLogInfoEntree (IBattleLogData log )
	: base( EBattleEvent.eCardIn , log )
	{
		this.PlayerIdx = log.Player_Index;
		// Both values are copied now, so later changes to the log object do not show up here.
		this.CardIdx = log.Card_Index;
	}

	//-------------------------------------------------------
	/// <summary>
	/// ダンブダンプ
	/// </summary>
	public override void Dump()
	{
		// The trace has the header, then the player index line, then the card index line.
		string sTrace = string.Empty;
		sTrace += GetLogHeader();
		sTrace += GetLogLine( "PlayerIdx:" + PlayerIdx.ToString() );
		sTrace += GetLogLine( "CardIdx:" + CardIdx.ToString() );
	}
}
