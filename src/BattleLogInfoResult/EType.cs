namespace BattleLogInfoResult
{
	/// <summary>バトルイベントの結果種別</summary>
	public enum EType
	{
		None,
		Status,				// バフ
		SpecifyStatus,		// 指定ステータスのバフ
		DamageWithStatus,	// 攻撃+バフ
		Damage,				// 攻撃
		Healing,			// HP回復
		Drain,				// 吸収
		Death,				// 即死
		Reraise,			// 蘇生
		Save,				// 踏みとどまり
		Avoid,				// 回避
		Blink,
		MpSuck,				// MP吸収
		AttackOrDeath,
		QuickAvoid,
		Repeat,				// 連続攻撃
		HealthSwap,			// HP入れ替え
		Deform,				// 弱体
		Poison,				// 毒
		SacrificeAttack,	// HP自傷攻撃
		Pressure,			// 反撃
		Tolerance,
		PreventAction,
		Predator,
		Confuse,
	}
}
