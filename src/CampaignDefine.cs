/// <summary>
/// キャンペーン(期間イベント)の定義
/// </summary>
public class CampaignDefine
{
	/// <summary>取得・表示するチームログの最大数</summary>
	public const int TEAM_LOGO_COUNT_MAX = 50;

	/// <summary>キャンペーンの種類(マスターの type)</summary>
	public enum EType
	{
		eSingle,	// 個人
		eTeam,		// チーム
	}

	/// <summary>キャンペーンの状態(サーバーの event_state)</summary>
	public enum EState
	{
		eOpen,		// 開催中
		eCollect,	// 集計中
		eClose,		// 結果発表
		eFinish,	// 終了
	}

	/// <summary>プレイヤーの参加状態</summary>
	public enum EPlayerState
	{
		eNone,		// 未参加
		eStart,		// 参加中
	}

	/// <summary>キャンペーンクエストの状態(サーバーの state)</summary>
	public enum EQuestState
	{
		eOpen,		// 受注可能
		eStart,		// 受注中
		eClear,		// 達成
		eArchive,	// 報酬受取済み
	}

	/// <summary>チーム報酬のランク</summary>
	public enum ERank
	{
		eA,
		eB,
		eC,
		eD,
	}
}
