namespace ZALDENEX.Net
{
	/// <summary>
	/// リクエスト
	/// </summary>
	public enum NetCommand
	{
		//_/_/_/_/_/_/_/_/_/_/ SV1: API/_/_/_/_/_/_/_/_/_/_/
		// -----------------------------------------------
		// 01_ユーザー
		// -----------------------------------------------
		//! USER: ログイン
		REQ_API_USER_LOGIN = 0,

		//! USER: ログインPSN
		REQ_API_USER_LOGIN_PSN,

		//! USER: ログインダミー
		REQ_API_USER_DUMMYLOGIN,

		//! USER: 誕生日の登録
		REQ_API_USER_REGISTER_BIRTH_DATETIME,

		// -----------------------------------------------
		// 02_プレイヤー
		// -----------------------------------------------
		//! PLAYER: ニューゲーム
		REQ_API_PLAYER_CREATE,

		//! PLAYER: 引っ越し
		REQ_API_PLAYER_TRANSFER,
		/// <summary>
		/// Finishing step of the transfer. It takes the next value in sequence.
		/// </summary>
		REQ_API_PLAYER_TRANSFER_FINISH,

		//! PLAYER: 引っ越しPSN
		REQ_API_PLAYER_TRANSFER_PSN,

		//! PLAYER: 引っ越しパスワード登録
		REQ_API_PLAYER_REGISTER_PASSWORD,

		//! PLAYER: 非同期ステータス取得
		REQ_API_PLAYER_GET_SYNC,

		//! PLAYER: 同期ステータス取得
		REQ_API_PLAYER_GET_ASYNC,

		//! PLAYER: サーバーサイクル同期
		REQ_API_PLAYER_GET_STATUS,

		//! PLAYER: チュートリアル記録
		REQ_API_PLAYER_INCREMENT_TUTORIAL,

		// -----------------------------------------------
		// 03_ボーナス
		// -----------------------------------------------
		//! BONUS: ログインボーナスの受取り
		REQ_API_LOGINBONUS_GAIN,

		//! BONUS: ログインキャンペーンの受取り
		REQ_API_LOGINCAMPAIGN_GAIN,

		// -----------------------------------------------
		// 04_アイテム
		// -----------------------------------------------
		//! ITEM: プレゼント：一覧取得
		REQ_API_PRESENT_GET_LIST,

		//! ITEM: プレゼント：アイテム詳細取得
		REQ_API_PRESENT_GET_INFO,

		//! ITEM: プレゼント：送信
		REQ_API_PRESENT_SEND,

		//! ITEM: プレゼント：受け取る
		REQ_API_PRESENT_GAIN,

		//! ITEM: プレゼント：送信元に戻す
		REQ_API_PRESENT_RETURN,

		// -----------------------------------------------
		// 05_フレンド
		// -----------------------------------------------
		//! FRIEND: フレンド：一覧取得
		REQ_API_FRIEND_GET_LIST,

		//! FRIEND: フレンド申請：一覧
		REQ_API_FRIEND_GET_REQUEST_LIST,

		//! FRIEND: フレンド：申請
		REQ_API_FRIEND_SEND,

		//! FRIEND: フレンド：キャンセル
		REQ_API_FRIEND_CANCEL,

		//! FRIEND: フレンド：承諾
		REQ_API_FRIEND_ANSWER,

		//! FRIEND: フレンド：削除
		REQ_API_FRIEND_DISPOSE,

		//! FRIEND: フレンド検索
		REQ_API_FRIEND_SEARCH,

		//! FRIEND: フレンド検索: おすすめ
		REQ_API_FRIEND_SEARCH_RECOMMENDED,

		//! FRIEND: フレンド：応援
		REQ_API_FRIEND_CHEER,

		//! FRIEND: フレンド：ポイント消化
		REQ_API_FRIEND_CONSUME_POINT,

		//! FRIEND: フレンド：ハント共有
		REQ_API_FRIEND_PRESENT_HUNT,

		// -----------------------------------------------
		// 06_カード
		// -----------------------------------------------
		//! CARD: カード：カードリストの取得
		REQ_API_CARD_GET_LIST,

		//! CARD: カード：カード融合
		REQ_API_CARD_FUSION,

		//! CARD: カード：リインカーネーション：操作開始前
		REQ_API_CARD_REINCARNAT_PREPARE,

		//! CARD: カード：リインカーネーション
		REQ_API_CARD_REINCARNAT,

		//! CARD: カード：能力値リセット
		REQ_API_CARD_ABILITY_RESET,

		//! CARD: カード：売却
		REQ_API_CARD_SELL,

		//! CARD: カード解体
		REQ_API_CARD_SCRAP,

		//! CARD: カード：装備を渡す
		REQ_API_CARD_EQUIP,

		// -----------------------------------------------
		// 07_デッキ
		// -----------------------------------------------
		//! DECK: デッキ：デッキリストの取得
		REQ_API_DECK_GET_LIST,

		//! DECK: デッキ：デッキ更新
		REQ_API_DECK_UPDATE,

		//! DECK: デッキ：デッキ削除
		REQ_API_DECK_DISPOSE,

		//! DECK: デッキ：デッキの複製
		REQ_API_DECK_COPY,

		// -----------------------------------------------
		// 08_精錬
		// -----------------------------------------------
		//! EQUIP: 精錬：精錬リストの取得
		REQ_API_EQUIP_GET_LIST,

		//! EQUIP: 精錬：お気に入り登録
		REQ_API_EQUIP_FAVORITE,

		//! EQUIP: 精錬：new状態リセット
		REQ_API_EQUIP_IS_NEW,

		//! EQUIP: 精錬：レベルアップ
		REQ_API_EQUIP_LEVELUP,

		//! EQUIP: 精錬：削除
		REQ_API_EQUIP_DISPOSE,

		// -----------------------------------------------
		// 10_所持品
		// -----------------------------------------------
		//! ITEM: アイテムリストの取得
		REQ_API_ITEM_GET_LIST,

		//! ITEM: アイテム：消費
		REQ_API_ITEM_USE,

		//! ITEM: ベース能力に対応した宝石を使う
		REQ_API_ITEM_CONSUME_GEM_PARAM,

		//! ITEM: アビリティに対応した宝石を使う
		REQ_API_ITEM_CONSUME_GEM_ABILITY,

		// -----------------------------------------------
		// 11_クエスト
		// -----------------------------------------------
		//! MESSAGE: メッセージリストの取得
		REQ_API_MESSAGE_GET_LIST,

		//! MESSAGE: メッセージ: 既読
		REQ_API_MESSAGE_SET_READ,

		//! MESSAGE: メッセージ: 送信
		REQ_API_MESSAGE_SEND,

		//! MESSAGE: メッセージ：削除
		REQ_API_MESSAGE_DELETE,

		//! MESSAGE: メッセージ: 検索
		REQ_API_MESSAGE_SEARCH,

		//! HUNT: カードハント一覧：取得
		REQ_API_HUNT_GET_LIST,

		//! HUNT: カードハント：開始
		REQ_API_HUNT_START,

		//! HUNT: カードハント：ハントフィーバー発動
		REQ_API_HUNTFEVER_EFFECT,

		//! HUNT: カードハント：終了
		REQ_API_HUNT_END,

		//! HUNT: カードハント：ムービー視聴可能数取得
		REQ_API_HUNT_MOVIE_PLAY,

		//! QUEST: クエスト取得
		REQ_API_QUEST_GET_LIST,

		//! QUEST: クエスト: 既読
		REQ_API_QUEST_READ,

		//! QUEST: クエスト: 挑戦
		REQ_API_QUEST_START,

		//! QUEST: クエスト: あきらめる
		REQ_API_QUEST_GIVEUP,

		//! QUEST: クエスト: 追加報酬を受け取る
		REQ_API_QUEST_GAIN_BONUS,

		//! COLLECTION: コレクション: カード一覧の取得
		REQ_API_COLLECTION_GET_CARDLIST,

		//! COLLECTION: コレクション: カード全リストの取得
		REQ_API_COLLECTION_GET_CARDLIST_ALL,

		//! NEWS: おしらせ:詳細を取得する
		REQ_API_NEWS_GET_LIST,

		//! SERIALNUMBER: シリアルナンバー：コード入力での報酬
		REQ_API_SERIALNUMBER_GAIN_BONUS,

		//! INVITE: 招待：コード入力での報酬
		REQ_API_INVITE_GAIN_BONUS,

		//! COMEBACK: カムバック：カムバックフレンドを取得する
		REQ_API_COMEBACK_GET_FRIENDLIST,

		//! COMEBACK: カムバック：フレンド申請を送る
		REQ_API_COMEBACK_SEND_REQUEST,

		//! COMEBACK: カムバック：報酬を受け取る
		REQ_API_COMEBACK_GAIN_BONUS,

		//! MISSION: ミッション : ミッションの指定情報を取得する
		REQ_API_MISSION_GET_LASTINFO,

		//! MISSION: ミッション : ミッションを進める
		REQ_API_MISSION_STEP,

		//! MISSION: ミッション : ミッションを進める
		REQ_API_MISSION_PROCESS,

		//! MISSION: ミッション : ミッションエントリー
		REQ_API_MISSION_ENTER,

		//! COLOSSEUM: コロシアム : コロシアム情報を取得する
		REQ_API_COLOSSEUM_GET,

		//! COLOSSEUM: コロシアム : リーグに参加する
		REQ_API_COLOSSEUM_JOIN,

		//! COLOSSEUM: コロシアム : バトル
		REQ_API_COLOSSEUM_BATTLE,

		//! COLOSSEUM  : コロシアム: ランキング情報を取得する
		REQ_API_COLOSSEUM_RANKING,

		// -----------------------------------------------
		// 13_賢者のコイン
		// -----------------------------------------------
		//! COIN: コイン：購入 IOS
		REQ_API_COIN_PURCHASE_IOS,

		//! COIN: コイン：購入 GooglePlay
		REQ_API_COIN_PURCHASE_GOOGLEPLAY,

		//! COIN: コイン：購入 PSN
		REQ_API_COIN_PURCHASE_PSN,

		//! COIN: コイン：消費
		REQ_API_COIN_CONSUME,

		//! COIN: コインショップリストの取得
		REQ_API_COIN_GET_COIN_SHOP_LIST,

		// -----------------------------------------------
		// 14_足あと
		// -----------------------------------------------
		//! MESSAGE: 足あと：一覧取得
		REQ_API_RECENT_GET_LIST,

		// -----------------------------------------------
		// 15_ニュース
		// -----------------------------------------------
		//! TRADE: 交換所：一覧取得
		REQ_API_TRADE_GET_LIST,

		//! TRADE: 交換所：アイテム詳細取得
		REQ_API_TRADE_GET_INFO,

		//! TRADE: 交換所：受諾する
		REQ_API_TRADE_GAIN,

		//! TRADE: 交換所：既読にする
		REQ_API_TRADE_SET_READ,

		//! TRADE: 交換所：申請する
		REQ_API_TRADE_SEND,

		//! TRADE: 交換所：再申請する
		REQ_API_TRADE_RESEND,

		//! TRADE: 交換所：申請取り消す
		REQ_API_TRADE_CANCEL,

		//! TRADE: 交換所：拒否する
		REQ_API_TRADE_REFUSE,

		//! TRADE: 交換所：完了した
		REQ_API_TRADE_END,

		//! TRADE: 交換所：検索
		REQ_API_TRADE_SEARCH,

		// -----------------------------------------------
		// 23_キャンペーン
		// -----------------------------------------------
		//! CAMPAIGN: キャンペーン: キャンペーン情報を取得する
		REQ_API_CAMPAIGN_GET,

		//! CAMPAIGN: キャンペーン: キャンペーンに参加する
		REQ_API_CAMPAIGN_REGISTER,

		//! CAMPAIGN: キャンペーン: キャンペーンに参加する
		REQ_API_CAMPAIGN_JOIN,

		//! CAMPAIGN: キャンペーン: キャンペーン開始を既読(非同期)
		REQ_API_CAMPAIGN_SET_START_READ,

		//! CAMPAIGN: キャンペーン: キャンペーン終了を既読(非同期)
		REQ_API_CAMPAIGN_SET_CLOSE_READ,

		//! CAMPAIGN: キャンペーン: キャンペーン内クエスト一覧を取得
		REQ_API_CAMPAIGN_GET_ACTIVITY_LOG,

		//! CAMPAIGN: キャンペーン: キャンペーン参加賞リスト取得
		REQ_API_CAMPAIGN_GET_ACTIVITY_LIST,

		//! CAMPAIGN: キャンペーン: キャンペーンクエスト詳細情報
		REQ_API_CAMPAIGN_GET_QUEST_LIST,

		//! CAMPAIGN: キャンペーン: キャンペーンチーム・クエスト進捗
		REQ_API_CAMPAIGN_GET_TEAM,

		//! CAMPAIGN: キャンペーン: キャンペーン中ミッション情報
		REQ_API_CAMPAIGN_GET_MISSION_INFO,

		//! CAMPAIGN: キャンペーン: クエスト登録した成果を既読にする
		REQ_API_CAMPAIGN_SET_QUEST_READ,

		//! CAMPAIGN: キャンペーン: クエスト登録した成果を既読にする
		REQ_API_CAMPAIGN_SET_COMPLETE_READ,

		//! CAMPAIGN: キャンペーン: クエスト一時中断
		REQ_API_CAMPAIGN_SUSPEND_QUEST,

		//! CAMPAIGN: キャンペーン: クエスト開始
		REQ_API_CAMPAIGN_START_QUEST,

		//! CAMPAIGN: キャンペーン: クエスト報酬受け取り
		REQ_API_CAMPAIGN_GAIN_QUEST_REWARD,

		//! CAMPAIGN: キャンペーン: キャンペーンミッションを進める
		REQ_API_CAMPAIGN_MISSION_STEP,

		//! CAMPAIGN: キャンペーン: キャンペーンミッションを進める
		REQ_API_CAMPAIGN_MISSION_PROCESS,

		//! CAMPAIGN: キャンペーン: キャンペーンミッションエントリー
		REQ_API_CAMPAIGN_MISSION_ENTER,

		// -----------------------------------------------
		// 24_称号アイコン
		// -----------------------------------------------
		//! ICON: プレイヤーアイコンを取得する
		REQ_API_ICON_GET_LIST,

		//! Icon: プレイヤーアイコンを変更する
		REQ_API_ICON_SET,

		// -----------------------------------------------
		// 22_メダル
		// -----------------------------------------------
		//! MEDAL: メダル：消費
		REQ_API_MEDAL_CONSUME,

		//! MEDAL: メダルショップリストの取得
		REQ_API_MEDAL_GET_MEDAL_SHOP_LIST,


		//! コイン：コイン預り所一覧取得
		REQ_API_COIN_GET_DEPOSIT_LIST,

		//! ボーナス：コインボーナスイベントの参照
		REQ_API_COIN_BONUS_EVENT,

	}

	/// <summary>
	/// WEBバージョンリクエストコマンド群
	/// </summary>
	public enum NetCommandWebview
	{
		//_/_/_/_/_/_/_/_/_/_/ SV0: WEB /_/_/_/_/_/_/_/_/_/_/
		//! WEBVIEW: TOPページ
		REQ_WEBVIEW_INDEX,

		//! WEBVIEW: その他遊び方共通ページ(新着のお知らせ、データ引継ぎ、招待プレゼント、機能制限)
		REQ_WEBVIEW_OTHERS,

		//! WEBVIEW: 過去のお知らせ
		REQ_WEBVIEW_HISTORY,

		//! WEBVIEW: お知らせ詳細
		REQ_WEBVIEW_INFORMATION,

		//! WEBVIEW: メンテナンス情報
		REQ_WEBVIEW_MAINTENANCE,

		//! WEBVIEW: ログインボーナス
		REQ_WEBVIEW_LOGINBONUS,

		//! WEBVIEW: シリアルナンバー：一覧
		REQ_WEBVIEW_SERIALNUMBER_LIST,

		//! WEBVIEW: シリアルナンバー：キャプチャ
		REQ_WEBVIEW_SERIALNUMBER_INFO,

		//! WEBVIEW: 招待：プレイ人口増加施策１
		REQ_WEBVIEW_INVITE,

		//! WEBVIEW: 招待：カードを贈る
		REQ_WEBVIEW_INVITE_CARD,

		//! WEBVIEW: 招待：プレイ人口増加施策２
		REQ_WEBVIEW_INVITE_SELECT_SNS,

		//! WEBVIEW: 招待：SNS投稿：Twitter
		REQ_WEBVIEW_INVITE_TWEET,

		//! WEBVIEW:招待：SNS投稿：Facebook
		REQ_WEBVIEW_INVITE_FEED,

		//! WEBVIEW: データ引っ越し：パスワード登録
		REQ_WEBVIEW_TRANSFER_REGISTER_PASSWORD,

		//! WEBVIEW: コロシアム
		REQ_WEBVIEW_COLOSSEUM,

		//! WEBVIEW: コロシアム：リーグ一覧
		REQ_WEBVIEW_COLOSSEUM_LEAGUE,

		//! WEBVIEW: キャンペーン
		REQ_WEBVIEW_CAMPAIGN,

		//! WEBVIEW: 違反報告(規約画面の一部)
		REQ_WEBVIEW_REPORT,

		//! WEBVIEW: ヘルプ-目次
		REQ_WEBVIEW_HELP_TOP,

		//! WEBVIEW: ヘルプ-コロシアム個別-目次
		REQ_WEBVIEW_HELP_COLOSSEUM_TOP,

		//! WEBVIEW: ヘルプ詳細 module指定でページが変わる
		REQ_WEBVIEW_HELP,

		//! WEBVIEW: 参考文献
		REQ_WEBVIEW_REFERENCE,

		//! WEBVIEW: 版権表記
		REQ_WEBVIEW_COPYRIGHT,

		//! WEBVIEW: フェイスブック：ログイン
		REQ_WEBVIEW_FACEBOOK_LOGIN,

		//! WEBVIEW: フェイスブック：CallBack
		REQ_WEBVIEW_FACEBOOK_CALLBACK,

		//! WEBVIEW: ツイッター：ログイン
		REQ_WEBVIEW_TWITTER_LOGIN,

		//! WEBVIEW: ツイッター：CallBack
		REQ_WEBVIEW_TWITTER_CALLBACK,

		//! WEBVIEW: 一般用：エラーはこれで飛ばせ
		REQ_WEBVIEW_ERROR,

		//! WEBVIEW: 一般用：メンテナンス中のエラーはこれで飛ばせ
		REQ_WEBVIEW_ERROR_MAINTENANCE,

		//! 集計
		REQ_WEBVIEW_CENSUS,


	};
}
