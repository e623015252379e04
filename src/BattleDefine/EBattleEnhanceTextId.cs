/*
 * Picks which enhanced-status text to show. eNone is the zero value, so a default field holds it.
 */
namespace BattleDefine
{
	/// <summary>強化表示テキスト(強化されたステータス)</summary>
	public enum EBattleEnhanceTextId
	{
		eNone,
		eATK,
		eDEF,
		eSPD,
		eINT,
		eALL,	// 全ステータス
	}
}
