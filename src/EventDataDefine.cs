/// <summary>
/// イベント用データ
/// </summary>
public class EventDataDefine {
	public enum EBgType {
		/// <summary>
		/// Zero is eInvalid in every enum here, so fields that are never set read as invalid.
		/// </summary>
		eInvalid = 0,
		eNormal,		// 色付き正常表示
		eSmoke,			// スモーク
		eBlackOut,		// ブラック
		eWhiteOut,		// ホワイト
		eTex,			// テクスチャ
	};

	public enum ECharDispMode {
		eInvalid = 0,
		eNormal,	// 色付き正常表示
		eHighlight,	// ハイライト表示
		eUndisp,	// 非表示
		eReverse,	// 色反転
		eHighlightR,// 他を見えなく
	};

	public enum ECharEffectType {
		eInvalid = 0,
		eNormal,			// 通常入退場
		eFade,				// フェードイン
		eNormalOnEffect,	// 余韻エフェクト
		eFadeOnEffect,		// フェードイン+余韻エフェクト
	}	

	// １つのポーズにつき１ずつ変更できる効果。例：揺らす、点滅させるなど
	public enum ETalkEfffect {
		eInvalid = 0,
		eNone,		// 効果無し
		eShake,		// 揺らす
		eFlash,		// 点滅
	};

	public enum ETaskType
	{
		eInvalid = 0,
		eCharIn,		// キャラ入場
		eCharOut,		// キャラ退場
		eBackground,	// 背景変更
		eEffect,		// 余韻エフェクト
		eTalk,			// 会話
		eWait,			// 待ち
		eAction,		// マルチメディアアクション
		eComfirm,		// 確認
		/// <summary>
		/// The creator has no case for eCaption, so caption rows are dropped.
		/// </summary>
		eCaption,		// キャプション
		eExit,			// チャート終了
	}

	public enum ECharPos {
		eInvalid = 0,
		eRight,
		eLeft,
		eCenter,
	};

	public enum EWnbCtrl {
		eInvalid = 0,
		eOK,	// 押しOKイベントが進む
		eNo,	// Dialog時有効。押しNOイベントが進む
	}

	public enum EWndDispType {
		eInvalid = 0,
		eNormal,	// 通常表示
		eUndisp,	// 非表示
	}

	public enum EWndTalkPos {
		eInvalid = 0,
		eRight,
		eLeft,
		eCenter,
	}

	public enum EWndType {
		eInvalid = 0,
		eTalk,		// 会話メッセージウインドウ
		eSystem,	// システムメッセージウインドウ
		ePopup,		// ポップアップメッセージウインドウ
	}
}
