/*
 * Carries one hunt's end-of-hunt statistics as fixed arrays: the public constructor copies the
 * caller's lists into arrays, and Clone copies those arrays again so the copy and the original
 * share no array.
 */
using System.Collections.Generic;

/// <summary>
/// ハント統計情報 (HUNT_END で送る)。リストは該当した敵のシルエット番号を1体ごとに並べたもの。
/// </summary>
public class SendHuntInfo
{
	public int[] KilledList { get; private set; }		// 倒した敵
	public int[] BonusList { get; private set; }		// ボーナス付きで倒した敵
	public int[] BreakList { get; private set; }		// ブレイク中に倒した敵
	public int[] GimmickList { get; private set; }		// ギミックで巻き込んだ敵
	public int DamageCount { get; private set; }		// 攻撃された回数
	public int MissShotCount { get; private set; }		// 外した弾数

	/// <summary>
	/// The lists become arrays here, so later Add calls on the caller's lists do not reach this
	/// object; a null list throws when ToArray is called on it.
	/// </summary>
	public SendHuntInfo( List<int> killed, List<int> bonus, List<int> breaks, List<int> gimmick, int damageCount, int missShotCount )
		: this( killed.ToArray(), bonus.ToArray(), breaks.ToArray(), gimmick.ToArray(), damageCount, missShotCount )
	{
	}

	private SendHuntInfo( int[] killed, int[] bonus, int[] breaks, int[] gimmick, int damageCount, int missShotCount )
	{
		KilledList = killed;
		BonusList = bonus;
		BreakList = breaks;
		GimmickList = gimmick;
		DamageCount = damageCount;
		MissShotCount = missShotCount;
	}

	/// <summary>配列も複製する (送信待ちの間に元が変わっても影響しない)</summary>
	public SendHuntInfo Clone()
	{
		return new SendHuntInfo( (int[])KilledList.Clone(), (int[])BonusList.Clone(), (int[])BreakList.Clone(),
			(int[])GimmickList.Clone(), DamageCount, MissShotCount );
	}
}
