/// <summary>
/// ミッションのマスに置かれるイベント(サーバーの hex event)
/// </summary>
public class EventData
{
	/// <summary>マスのイベント種別。値はサーバーの event 番号。</summary>
	public enum EventType
	{
		NONE = 0,		// なし
		ROOM,			// 小部屋
		BATTLE,			// 敵
		TREASURE,		// 宝箱
		BRANCH,			// 分岐(分岐地点に戻る)
		BRANCH_BONUS,	// 分岐(ボーナス)
		BRANCH_START,	// 分岐(出発地点に戻る)
		FLOORCHANGE,	// 階段
		EVENTHUNT,		// 瓦礫
		ABILITY_RESET,	// 爆弾
		ITEM,			// ホール
		CARD,			// センサー
		MAP,			// ショートカット
		FEVER,			// 食事
		EVENTSEARCH,	// 君主
	}
}
