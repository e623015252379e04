using UnityEngine;

public class HuntStageDefine
{
	/// <summary>
	/// The numeric values of these enums are read as ints elsewhere, such as the gimmick type, so
	/// reordering the entries changes what they mean.
	/// </summary>
	public enum EBallParkEffect
	{
		eNone = 0,
		eExtend,
		eMachineGun,
		eFireWorks,
		eMax,
	}

	public enum EDrumEffect
	{
		eNone = 0,
		eReload,
		eBonus,
		eStun,
		eAllBreak,
		eThreeSeven,
		eMax,
	}

	public enum EFlame
	{
		eEffect = 0,		// 常時フレイム
		eThrower,			// フレイムスロワー
		eIcon,				// 特殊条件 特に条件はないみたい
		eGround,			// 地面フレイムギミック
		eMax,
	}

	public enum EMetroExEffect
	{
		eGrenade = 0,		// グレネード（時間差ダメージ）
		/// <summary>
		/// eMax doubles as the value for a bonus effect only, so it is used as real data, not just
		/// as a count.
		/// </summary>
		eMax,				// 付与効果のみ
	}

	public enum EPrisonEffect
	{
		eDogNormal = 0,		// 犬(普通に出現)
		eDogSpecial,		// 犬(普通に出現) 攻撃の時だけ入れ替わる
		eMax,
	}

	public enum EReliefEffect
	{
		eNone = 0,		// ギフトボックス
		eReload,		// Reload
		e10Bonus,		// 10％Bonus
		e20Bonus,		// 20％Bonus
		eBomb,			// ボンバーマン
		eMax,
	}
}
