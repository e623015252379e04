/// <summary>
/// イベントステージ(会話演出)の定義
/// </summary>
public class EventStageDefine
{
	/// <summary>コマンド</summary>
	public enum ECmd
	{
		eCharaApp,		// キャラ入場
		eCharaDis,		// キャラ退場
		eBGSet,			// 背景
		eEffect,		// 効果
		eMes,			// メッセージ
		eMesWndDis,		// メッセージウインドウを消す
		eWait,			// 待ち
		eAction,		// アクション
		eDialog,		// 確認ダイアログ
		eExit,			// 終了
	}

	/// <summary>キャラの立ち位置</summary>
	public enum EPos
	{
		eLeft,
		eCenter,
		eRight,
		eMax,			// 位置なし
	}
}
