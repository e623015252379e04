/// <summary>
/// ミッションの定義
/// </summary>
public class MissionDefine
{
	/// <summary>3Dボタンを出すマスのイベント</summary>
	public enum EMissionEvent
	{
		eNone,		// ボタンなし(歩くだけ)
		eDoor,		// 扉
		eJunction,	// 分岐
	}

	/// <summary>瓦礫の報酬種別(マスターの reward type)</summary>
	public enum ERubbleReward
	{
		eNone,
		eCard,
		eEquip,
		eMedicine,
		eItem,
		eColosseumTicket,
		eFreeHuntTicket,
		eNormalHuntTicket,
		eSpecialHuntTicket,
		eGP,
		eCoin,
		eMedal,
	}
}
