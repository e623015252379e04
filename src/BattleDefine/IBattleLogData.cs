namespace BattleDefine
{
	/// <summary>
	/// One line of a battle log as the replay events read it.
	/// </summary>
	public interface IBattleLogData
	{
		EBattlePlayer Player_Index { get; }
		int Card_Index { get; }
		BattleLogCard Card_Target { get; }
		int Ability_TemplateId { get; }
		/// <summary>True when the line names one status (Status_Index 0-3: atk, def, spd, int).</summary>
		bool isStatusIndexed { get; }
		int Status_Index { get; }
	}
}
