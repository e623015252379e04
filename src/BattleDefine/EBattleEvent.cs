namespace BattleDefine
{
	/// <summary>バトルログのイベント種別</summary>
	public enum EBattleEvent
	{
		eCardIn,	// カード登場
		eAttack,	// 通常攻撃
		eAbility,	// アビリティ
		ePoison,	// 毒
		eRepeat,	// 連続攻撃
		eEnd,		// 終了
	}
}
