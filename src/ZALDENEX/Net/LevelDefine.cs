namespace ZALDENEX.Net
{
	// ************ 定数変数 **********************************
	//! レベル関係
	public enum LevelDefine
	{
		//_/_/_/_/_/_/_/_/_/_/ 02_他/_/_/_/_/_/_/_/_/_/
		//! HP回復時間(秒)
		HEALING_TIME_HP = 180, // 3 * 60秒

		//! チュートリアルが終了した数
		TUTORIAL_COUNT_MAX = 12,

		//! 名前の文字数制限
		PLAYER_NAME_LENGTH_MAX = 40,

		//! 名前推奨横幅
		PLAYER_NAME_RECOMMEND_WIDTH = 2,

		//! GP初期値
		GP_INIT = 1100,

		//! GP最大値
		GP_MAX = 999999,

		//! BP初期値
		BP_INIT = 50,

		//! コイン初期値
		COIN_INIT = 0,

		//! コイン最大値
		COIN_MAX = 0x7fffffff,
		/// <summary>
		/// 180 × 24 × 60 × 60 = 15,552,000 seconds. Enum members may share values, so ToString on a
		/// shared value can return any of those names.
		/// </summary>
		COIN_TIME_HOLD	= 180 * 24 * 60 * 60, // 180日


		//_/_/_/_/_/_/_/_/_/_/ 03_カード/_/_/_/_/_/_/_/_/_/

		//! レベル能力値最大数
		LEVEL_ABILITY_MAX = 5,

		//! デッキの最大数
		DECK_MAX = 2,

		//! デッキあたりのカード最大保持数
		DECK_MAX_CARD = 10,

		//! 宝石の上昇率の最大値
		CARD_GEM_MAXRATE	= 50,

		//! 宝石使用による上昇率の最大値
		CARD_GEM_ADD_MAXRATE	= 5,

		//_/_/_/_/_/_/_/_/_/_/ 04_アイテム/_/_/_/_/_/_/_/_/_/
		//! 受け取り期限
		PRESENT_TIME_HOLD = 14 * 24 * 60 *60, // 14日

		//! 一括受け取る上限
		PRESENT_BULKGAIN_COUNT = 50,

		//! アイテム最大数
		PRESENT_ITEM_MAX = 5,

		//! アイテムの送信最大数(鱚)
		PRESENT_SEND_ONEDAY_MAX = 5,

		//_/_/_/_/_/_/_/_/_/_/ 05_メッセージ/_/_/_/_/_/_/_/_/_/

		//! 足跡一覧の最大数
		RECENT_MAX_RECORD = 20,

		//_/_/_/_/_/_/_/_/_/_/ 11_クエスト_/_/_/_/_/_/_/_/_/_/
		//! ハンティングの最大ゾンビ数
		HUNT_MAX_ZOMBIE	= 40,

		//! ハンティング残時間
		HUNT_START_TIME		= 60,

		//! ハンタースキルの残時間加算
		HUNT_BONUS_SEC		= 10,

		//! ハンタースキルの射撃インターバル
		HUNT_SHOT_INTERVAL	= 1,

		//! 探索が始まるまでのロード待ち時間
		HUNT_LOADING_BEFORE = 200,

		//! 探索でのロード発生間隔
		HUNT_LOADING_INTERVAL = 40,

		//! 探索でのロード時間
		HUNT_LOADING_TIME   = 50,

		//! 探索終了時までのロード時間
		HUNT_LOADING_AFTER  = 10,

		//! チケット複数消費の上限値
		HUNT_MULTITICKET_COUNT	= 3,

		//! ハンティングチケットの最大所持数
		HUNT_MAX_NORMAL_TICKET	= 5,	//! 通常チケット
		/// <summary>
		/// 99 special tickets against 5 normal ones.
		/// </summary>
		HUNT_MAX_SPECIAL_TICKET	= 99,	//! 特殊チケット

		//! ライブレアカード入手時の上限
		// ratio分の1の確率
		HUNT_UR_RATIO_150 = 100000,
		/// <summary>
		/// Read as one chance in the ratio: 200000 means 1 in 200,000.
		/// </summary>
		HUNT_UR_RATIO_200 = 200000,
		HUNT_UR_RATIO_300 = 300000,

		//! ハンティング履歴取得数
		HUNT_HUNTLOG_COUNT = 20,

		//_/_/_/_/_/_/_/_/_/_/ ミッション/_/_/_/_/_/_/_/_/_/_/
		//! 分岐による何マス進むか
		MISSION_JUNCTION0_STEP	= 3,
		/// <summary>
		/// Junction 0, 1 and 2 advance 3, 5 and 3 squares.
		/// </summary>
		MISSION_JUNCTION1_STEP	= 5,
		MISSION_JUNCTION2_STEP	= 3,

		//! 抜け道何マス進むか
		MISSION_BYWAY_STEP	= 5,

		//! ジャンクション効果GP
		MISSION_JUNCTION_GP	= 50,

		//! ボム成功経験値
		MISSION_BOM_SUCCESS_EXP		= 5,
		//! ボム成功ゴールド
		MISSION_BOM_SUCCESS_GP		= 300,
		//! ボム失敗ダメージ
		MISSION_BOM_FAILED_DAMAGE	= 100,

		//! 落とし穴成功経験値
		MISSION_PITFALL_SUCCESS_EXP	= 5,
		//! 落とし穴成功ゴールド
		MISSION_PITFALL_SUCCESS_GP	= 300,
		//! 落とし穴失敗ダメージ
		MISSION_PITFALL_FAILED_DAMAGE	= 100,

		//! センサー成功経験値
		MISSION_SENSOR_SUCCESS_EXP	= 5,
		//! センサー成功ゴールド
		MISSION_SENSOR_SUCCESS_GP	= 200,

		//! ワープ検査内発生確率
		MISSION_WARP_SUCCESS_RATE	= 40,
		//! ワープ成功経験値
		MISSION_WARP_SUCCESS_EXP	= 5,
		//! ワープ成功ゴールド
		MISSION_WARP_SUCCESS_GP		= 150,
		//! ワープ失敗ダメージ
		MISSION_WARP_FAILED_DAMAGE	= 100,

		//! 景品のテーブル番号：回復ポイント
		MISSION_FOOD_HEALINGPOINT	= 3,

		//! 景品のテーブル番号：経験値
		MISSION_FOOD_EXP	= 2,

		//! 景品のテーブル番号：ゴールド
		MISSION_FOOD_GP		= 0,

		//! 戦闘で負けた時の減るHP
		MISSION_BATTLE_LOSED_DAMAGE = 5,
		//! カマセ犬を回避する場合、歩く必要がある日数
		MISSION_BATTLE_SKIP_LEVEL = 5,
		//! 戦闘回避した後、戦闘ができなくなる日数
		MISSION_BATTLE_SPECIAL_DAY = 5,

		//! コイントス当選
		MISSION_COINTOSS_RATE = 25,
		//! コイントス成功
		MISSION_COINTOSS_SUCCESS_RATE = 850,
		//! コイントスの途中で得られるゴールド
		MISSION_COINTOSS_GP = 10,


		//_/_/_/_/_/_/_/_/_/_/ 12_コロシアム/_/_/_/_/_/_/_/_/_/_/
		//! コロシアム連勝持ち越しの対象となるチェインポイント
		COLOSSEUM_CHAINPOINT_LOOP	=60,

		//! コロシアム連勝時の倍率
		COLOSSEUM_CHAIN_RATE	 = 120,
		//! コロシアムチェインタイマー
		COLOSSEUM_CHAIN_TIME	= 7200,
		//! 1戦あたりの試合数ポイント
		COLOSSEUM_BATTLE_SESSION		= 3,


		//! コロシアムのライバルキャラ数
		COLOSSEUM_RIVAL_COUNT			= 5,
		//! コロシアムのライバルキャラ数難易度上限
		COLOSSEUM_RIVAL_RANKING_START	=50,

		//! コロシアムの最大所持数
		COLOSSEUM_MAX_TICKET			=5,

		//! コロシアム予選挑戦権の最大所持数
		COLOSSEUM_TICKET_PURCHASE_MAX	=10,

		//! リーグ評価の閾値
		//! コロシアムのリーグ評価:SP:閾値
		COLOSSEUM_LEAGUEEVALUATION_SP	= 50,
		//! コロシアムのリーグ評価:S:閾値
		COLOSSEUM_LEAGUEEVALUATION_S	= 200,
		//! コロシアムのリーグ評価:AP:閾値
		COLOSSEUM_LEAGUEEVALUATION_AP	= 400,
		//! コロシアムのリーグ評価:A:閾値
		COLOSSEUM_LEAGUEEVALUATION_A	= 800,
		//! コロシアムのリーグ評価:BP:閾値
		COLOSSEUM_LEAGUEEVALUATION_BP	= 1200,
		//! コロシアムのリーグ評価:B:閾値
		COLOSSEUM_LEAGUEEVALUATION_B	= 2000,
		//! コロシアムのリーグ評価:CP:閾値
		COLOSSEUM_LEAGUEEVALUATION_CP	= 4000,
		//! コロシアムのリーグ評価:C:閾値
		COLOSSEUM_LEAGUEEVALUATION_C	= 6000,
		//! コロシアムのリーグ評価:D:閾値
		COLOSSEUM_LEAGUEEVALUATION_D	= 8000,
		//! コロシアムのリーグ評価:E:閾値
		COLOSSEUM_LEAGUEEVALUATION_E	= 0,

		//_/_/_/_/_/_/_/_/_/_/ 13_戦闘/_/_/_/_/_/_/_/_/_/_/
		//! 相性による倍率
		BATTLE_CHEMRATE_NORMAL = 100,
		/// <summary>
		/// Rates are percent, with 100 as normal. For example, 115 turns 200 into 230 and 85 turns
		/// 200 into 170.
		/// </summary>
		BATTLE_CHEMRATE_GOOD = 115,
		BATTLE_CHEMRATE_BAD = 85,

		//! バトルにおけるターン数の上限値
		BATTLE_TURN_MAX = 200,

		//_/_/_/_/_/_/_/_/_/_/ 16_トレード/_/_/_/_/_/_/_/_/_/_/
		//! 履歴の最大件数
		TRADE_RECORD_MAX = 5,
		//! 交換オファー送信上限 一日
		TRADE_ONEDAY_MAX = 5,

		//! 交換申請&受諾中状態の最大数
		TRADE_ENTRY_MAX = 5,

		//! 一回のトレードで交換できる限界数
		TRADE_ITEM_MAX = 20,
		//! 受け取り期限
		TRADE_TIME_HOLD = 14 * 24 * 60 * 60, // 14日
		//! トレードの使用許可レベル
		TRADE_UNLOCK_LEVEL = 20,
		//! メッセージの受け取り期限(期間制限)
		MESSAGE_TIME_HOLD = 14 * 24 * 60 * 60, // 14日

		//! メッセージの送信上限 一日
		MESSAGE_ONEDAY_MAX = 30,

		//! フレンド検索 対象レベル
		FRIEND_SEARCH_LEVEL_START = - 3,
		/// <summary>
		/// Search covers levels from 3 below to 3 above.
		/// </summary>
		FRIEND_SEARCH_LEVEL_END = 3,

		//! 応援ポントの上限
		FRIEND_CHEER_POINT_MAX = 20,
		//! 応援ポイントの増加ポイント
		FRIEND_CHEER_POINT_ADD = 1,
		//! 応援時の対象者への加算値
		FRIEND_CHEER_POINT_ADD_TARGET = 1,
		//! 応援ポイント消化
		FRIEND_CHEER_POINT_CONSUME = 10,
		//! 応援回数の上限
		FRIEND_CHEER_COUNT_MAX = 10,

		//! キャンペーンの参加可能数
		CAMPAIGN_ACTIVITY_MAX = 20,

		//! 招待によって紹介者が受けられる報酬を得られるレベル
		INVITE_REWARD_LEVEL = 5,

		//! リミットブレイカー昇華のHP上昇量
		LIMITBREAKER_HP_VALUE = 1,
		/// <summary>
		/// Gain per step, and the total cap for that gain.
		/// </summary>
		LIMITBREAKER_HP_ADDMAX = 10,

		//! カードバインダーのパラメータ必要量
		CARDBINDER_VALUE = 5,
		/// <summary>
		/// Amount needed per step, and the total cap.
		/// </summary>
		CARDBINDER_ADDMAX = 10,

		//過去に自分が購入した金額が３００００円以上の場合は購入上限を撤廃する必要が出てくる。
		PURCHACE_LIMIT_VALUE = 30000,	// 購入した金額(現実世界の値段)

		//! チュートリアル完了プレゼントタイプ
		TUTORIAL_COMPLETE_PRESENT_TYPE = 1,

		//! チュートリアル完了プレゼントID
		TUTORIAL_COMPLETE_PRESENT_ID = 0x1000A004,

		//! チュートリアル完了プレゼントVALUE
		TUTORIAL_COMPLETE_PRESENT_VALUE = 0,

		//! チュートリアルでのハントギミック数
		TUTORIAL_HUNT_GIMMICK_COUNT = 2,

		//_/_/_/_/_/_/_/_/_/_/ 22_MEDAL/_/_/_/_/_/_/_/_/_/_/
		//! メダルの初期値
		MEDAL_INIT = 0,
		//! メダルの所持上限数
		MEDAL_MAX = 200,

		//_/_/_/_/_/_/_/_/_/_/ 23_戦闘LV/_/_/_/_/_/_/_/_/_/_/
		//! 戦闘の加算による必殺の成功率
		BATTLE_DEATH_RATE_MAX = 95, //! 最大値
		/// <summary>
		/// Success rate is kept between 5 and 95 percent.
		/// </summary>
		BATTLE_DEATH_RATE_MIN = 5,  //! 最小値

		//! 戦闘の加算による必殺のダメージ割合
		BATTLE_DAMAGE_RATE_MIN = 25,

		//! バフ上限の値
		MAX_BUF_PERCENTAGE		= 80,
		//! デバフ上限値
		MAX_DEBUF_PERCENTAGE	= 80,

		//! バフ上限の値(MP使用時)
		MAX_BUF_PERCENTAGE_MPUSE		= 200,
		//! デバフ上限値(MP使用時)
		MAX_DEBUF_PERCENTAGE_MPUSE	= 200,

		//! バフ上限の値(タイポレランス使用時)
		MAX_BUF_PERCENTAGE_TOLERANCE		= 200,
		//! デバフ上限値(タイポレランス使用時)
		MAX_DEBUF_PERCENTAGE_TOLERANCE	= 200,

		//_/_/_/_/_/_/_/_/_/_/ 24_精錬＆生贄/_/_/_/_/_/_/_/_/_/_/
		//! 精錬実施可能なレベル上限値
		EQUIP_LEVEL_MAX = 20,

		//! 精錬保持可能数
		EQUIP_RECORD_MAX = 500,
		//! 個人の最初から所持している数
		BEGINNING_EQUIP_RECORD_COUNT = 500,

		//! 精錬能力スロット数
		EQUIP_SLOT_COUNT = 1,

		//! 精錬能力枠数
		EQUIP_EFFECT_SLOT_COUNT = 6,

		//! 精錬能力個数
		EQUIP_EFFECT_EFFECT_COUNT = 3,

		//! 生贄の最大数
		SACRIFICE_CARD_MAX = 50,

		//! プレイヤー制限用　錬金術師解放レベル
		RESTRICTION_ID_EQ_MIXING_LV_MIN = 1,

		//! プレイヤー制限用　賢者解放レベル
		RESTRICTION_ID_EQ_SCRAP_LV_MIN = 2,
	};
}
