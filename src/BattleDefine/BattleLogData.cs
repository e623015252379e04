/*
 * An immutable record for one battle log line. The constructor copies its six arguments into
 * properties with private setters, and isStatusIndexed is derived from Status_Index.
 */
namespace BattleDefine
{
	/// <summary>
	/// バトルログ1行分. A negative status index means the line names no single status.
	/// </summary>
	public class BattleLogData : IBattleLogData
	{
		public BattleLogData( EBattlePlayer player, int cardIndex, BattleLogCard target, int abilityTemplateId, int statusIndex, int attackCount )
		{
			Player_Index		= player;
			Card_Index			= cardIndex;
			Card_Target			= target;
			Ability_TemplateId	= abilityTemplateId;
			Status_Index		= statusIndex;
			Attack_Count		= attackCount;
		}

		public EBattlePlayer Player_Index { get; private set; }
		public int Card_Index { get; private set; }
		public BattleLogCard Card_Target { get; private set; }
		public int Ability_TemplateId { get; private set; }
		public int Status_Index { get; private set; }
		/// <summary>
		/// Zero counts as indexed; only negative values mean no single status.
		/// </summary>
		public bool isStatusIndexed { get { return Status_Index >= 0; } }
		/// <summary>連続攻撃の回数</summary>
		public int Attack_Count { get; private set; }
	}
}
