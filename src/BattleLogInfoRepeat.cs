/*
 * Stands for a repeat event. It keeps the log data and reads the player, ability and attack count
 * from it, and the target is always the other player.
 */
using UnityEngine;
using BattleDefine;

public class BattleLogInfoRepeat : IBattleLogInfo
{
	public BattleLogInfoRepeat( BattleLogData data )
	: base( EBattleEvent.eRepeat , data )
	{
		m_Data = data;
	}
	private BattleLogData m_Data;

	public EBattlePlayer PlayerIdx{
		get{
			return m_Data.Player_Index;
		}
	}
	public AbilityInfo abilityInfo{
		get{
			// Each read builds a new AbilityInfo from the template id, so callers that need it
			// more than once should keep the result.
			return new AbilityInfo( m_Data.Ability_TemplateId );
		}
	}
	public int AttackCount{
		get{ 
			return m_Data.Attack_Count;
		}
	}
	public EBattlePlayer TargetIdx{
		get{
			// The target is always the opposite player: ePlayer1 gives ePlayer2, and any other
			// value gives ePlayer1.
			return ( PlayerIdx == EBattlePlayer.ePlayer1 )? EBattlePlayer.ePlayer2 : EBattlePlayer.ePlayer1;
		}
	}
}
