/*
 * Stands for a normal attack in the battle log. It records the attacking player from the log and
 * works out the defender as the other player, and its result is always Damage.
 */
using UnityEngine;
using BattleDefine;

public class BattleLogInfoAttack : IBattleLogInfo
{
	#region プロパティ

	/// アタッカーIndex
	public EBattlePlayer AttackPlayerIdx{ get; private set; }

	/// ディフェンダーIndex
	public EBattlePlayer TargetPlayerIndex{
		get{ 
			// This casts raw integers, 1 when the attacker is ePlayer1 and 0 otherwise. It relies
			// on EBattlePlayer's numeric values to land on the opponent.
			int index = (AttackPlayerIdx == EBattlePlayer.ePlayer1)? 1 : 0;
			return (EBattlePlayer)index;
		}
	}
	#endregion

	#region プロパティのメソッド
	//-------------------------------------------------------
	/// <summary>
	/// バトルイベントの結果
	/// <returns>BattleLogInfoResultのEnum(バフ,攻撃,HP回復,即時回復)/</returns>
	/// </summary>
	public override BattleLogInfoResult.EType GetBattleEventResult()
	{
		// The result kind is fixed, whatever the log says.
		return BattleLogInfoResult.EType.Damage;
	}

	#endregion // プロパティのメソッド
	
	public BattleLogInfoAttack(IBattleLogData log )
			: base( EBattleEvent.eAttack , log )
	{
		// Only the attacker is stored, and the defender is derived from it on each read.
		AttackPlayerIdx = log.Player_Index;
	}
}
