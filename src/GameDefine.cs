/// <summary>
/// ゲーム共通の定義
/// </summary>
public class GameDefine
{
	/// <summary>
	/// 属性。値はマスターの attribute と同じで、"CARD_PARAM_ATTR_00" などの番号になる。
	/// None (= Non) は属性なし(カクテルでは全属性に使える)。
	/// </summary>
	public enum EAttr
	{
		None = -1,
		Non = None,
	}

	/// <summary>コンフィグ：演出の表示位置</summary>
	public enum EConfigPos
	{
		eRight,
		eLeft,
	}

	/// <summary>コンフィグ：スコープの上下操作</summary>
	public enum EConfigScope
	{
		eNormal,
		eReverse,
	}

	/// <summary>プレゼント種別(サーバーの PRESENT_TYPE と同じ値)</summary>
	public enum EPresent
	{
		eNone = 0,
		eCard = 1,
		eItem = 2,
		eMoney = 3,
		eHuntTicketN = 4,
		eHuntTicketSP = 5,
		eColosseumTicket = 6,
		eAvatar = 7,
		eCoin = 8,
		eLimitBreakHP = 9,
		eCardBinder = 10,
		eMedal = 11,
		eEquip = 12,
	}
}
