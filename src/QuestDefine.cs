/// <summary>
/// クエストの定義
/// </summary>
public class QuestDefine
{
	/// <summary>クエストの種類(マスターの type)</summary>
	public enum EType
	{
		eHunt,
		eMission,
	}

	/// <summary>クエストの状態(サーバーの state)</summary>
	public enum EState
	{
		eIdle,		// 発生前
		eOccur,		// 発生(未確認)
		eCheck,		// 確認済み
		eExec,		// 受注中
		eClear,		// 達成(報酬未受取)
		eComplete,	// 完了
		eFailed,	// 失敗
		eTimerOver,	// 時間切れ
		eSuspend,	// 中断
	}

	/// <summary>クエストの分類(マスターの category)</summary>
	public enum EQuestCategory
	{
		eMain,
		eSub,
		eEvent,
	}

	/// <summary>報酬の種類(プレゼント種別と同じ値)</summary>
	public enum EReward
	{
		eNone,
		eCard,
		eItem,
		eMoney,
		eHuntTicketN,
		eHuntTicketSP,
		eColosseumTicket,
		eAvatar,
		eCoin,
		eLimitBreakHP,
		eCardBinder,
		eMedal,
		eEquip,
	}
}
