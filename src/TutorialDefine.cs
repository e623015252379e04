/*
 * Constants and enums shared by the tutorial code. ETutorialEvent and ETutorialRivision values are
 * compared as integers against TutorialMng.TutorialStep and the player's TutorialCount, so
 * declaration order is the tutorial order. The other members hold battle tuning numbers, button
 * and scene indexes, and message strings.
 */
using UnityEngine;

public class TutorialDefine
{
	// 敵認識範囲
	public const float	HUNT_ENEMY_RADIUS = 4.0f;
	// コロシアムチュートリアル
	public const int	COL_BATTLE_COUNT = 3;		// 戦闘回数
	public const int	COL_RIVAL_COUNT = 5;		// ライバル同士の戦闘数
	public const int	COL_WIN_POINT = 30;			// 勝利ポイント
	public const int	COL_PERFECT_WIN_POINT = 10;	// 1ターンキルのポイント
	// 熟練戦報酬
	public const int	PRAC_BATTLE_EXP = 5;		// リザルトで得られる熟練度
	public const int	PRAC_BATTLE_NEXT_EXP = 20;	// チュートリアル終了後に加算される熟練度
	public const int	PRAC_BATTLE_MONEY = 100;	// 保留中円
	// 敵の次ダメージ
	public static int[]	i_DamageCount = new int[COL_BATTLE_COUNT * 2]{ 2, 2, 2, 3, 4, 4 };
	// ライバル補正ポイント
	public static int[] i_RivalBonusPoint = new int[COL_RIVAL_COUNT]{ 5, 10, 5, 20, 5 };

	#region ボタンアニメ表示用定義
	public const float TEXT_ALPHA_RATIO = 5.0f;
	// 表示時間
	public const float DISP_TIME_MAX = 0.4f;
	// フェードアウト時間
	public const float ALPHA_TIME_MAX = 0.6f;
	// アニメ番号
	public enum EAnimStep
	{
		eDisp,	// 表示中
		eFade,	// フェードアウト中
	};
	#endregion

	// バトルアクション
	public enum EBattleAction
	{
		eDeckSet,
		eAttack,
		eAbility,
		eBuff,
		eDeath,
		eDrain,
		eHeal,
		eRevival,
		eLastStand,
		eMax,
	};

	#region ボタンアニメ用定義
	// ボタンの数
	public const int BTN_NUM = 6;
	/// <summary>
	/// Six buttons precede eMax, matching BTN_NUM; change both together.
	/// </summary>
	public enum EBtn
	{
		eHunt,		// ハント
		eColosseum,	// コロシアム
		eQuest,		// クエスト
		eCard,		// カード
		eTeam,		// チーム編成
		eAccess,	// アクセスポイント
		eMax,
	};
	#endregion

	#region //  文言関係 //
	public static string[] s_DebugMessage = 
	{
		"ユーザが作成されていません",
		"チュートリアルは完了しています",
		"以降はクエスト進行のため\nスキップできません",
		"チュートリアル進行をスキップします\nよろしいですか？",
		"次回開始は\n1です\n再起動します",
	};

	/// <summary>
	/// Ten entries, each paired by its trailing comment with a selected ETutorialEvent member; a
	/// position in this array is not that member's enum value.
	/// </summary>
	public static string[] s_TutorialStep = 
	{
		"フィールド編成前",		// eBeforeFieldDeck
		"デューイとのバトル前",	// eCardbattle
		"ミッション受注前",		// eBeforeMission
		"ミッション開始\n(要スキップ)",	// eStartMission
		"ドア発見\n(要スキップ)",		// eFindDoor
		"ミッションクリア\n(要スキップ)",	// eInColiseum
		"コロシアム入場前",		// eSelectColiseum
		"バトル3戦開始前",		// eInLeaguePoint1
		"合成実行前",			// eBeforeMerge
		"プロローグ前",			// eBeforePrologue
	};

	/// <summary>
	/// TutorialMng.IsDone(revision) treats a value as reached when it is at most the player's
	/// TutorialCount. Reaching eEndTutorial ends the tutorial, and EditDone tests its ranges with
	/// &gt;=.
	/// </summary>
	public enum ETutorialRivision
	{
		eOpening,				// 導入
		eHunt1Complete,			// 脱出ポッドによってハント1を開始
		eHunt2Complete,			// デューイに倒されてハント2を開始
		eDeckFieldComplete,		// フィールドデッキ編成完了
		eVsOliverComplete,		// フィールドでデューチ対決
		eRecieveQuestComplete,	// クエスト受注
		eDungeonClear,			// ダンジョン踏破
		eQuestComplete,			// クエスト完了
		eDeckAreanaComplete,	// コロシアム編成完了
		eAreanaComplete,		// コロ3戦
		eMergeComplete,			// 合成
		eBoostComplete,			// 覚醒
		eEndTutorial,			// 終了
		eMax,			
	};

	// チュートリアルコード
	public enum ETiming
	{
		eHomeStart,
		eMissionStart,
	};

	public enum TutorialEvent
	{
		OPENING_EVENT_ID                = 0,
		CAMPAIGN_EVENT_ID               = 0xA000,
		FEED_EVENT_ID                   = 0xA010,
		REDEATH_EVENT_ID                = 0xA200,
		GEAR_EQUIP_EVENT_ID             = 0xA201,
		EQUIP_MERGE_ID                  = 0xA202,
		DM_SCRAP_EVENT_ID               = 0xA203,
		
		/// <summary>
		/// Has the same value as FEED_EVENT_ID, so the two compare equal and casting 0xA010 back
		/// cannot tell them apart.
		/// </summary>
		EQUIP_MERGE_W_EQUIP_EVENT_ID    = 0xA010,
		EQUIP_DISPOSAL_W_EQUIP_EVENT_ID = 0xA011,
	};

	public enum EEventScene
	{
		eHome,
		eHunt,
		eDeck,
		eQuest,
		eMission,
		eColosseum,
		eMerge,
		eMax,
	}

	public enum EOccurCond
	{
		eNone,
		eTutorial,
		eQuestComplete,
		eMission,
	}

	/// <summary>
	/// TutorialStep holds the next event's value, and an event counts as done when its value is
	/// below the step. Inserting a member therefore shifts every later step. eMax is the end marker
	/// where TutorialMng.Done stops counting.
	/// </summary>
	public enum ETutorialEvent
	{
		eOpening1,
		eOpening2,
		eHuntStart,
		eTouchPanel,
		eDeadmansAttack,

		Hunt2Prologue,
		Hunt2Start,

		eBeforeFieldDeck,
		eDeckFieldEdit,
		
		eCardbattle,

		eBeforeMission,
		eStartMission,
		eFindDoor,
		eInColiseum,

		eDeckColEdit,

		eSelectColiseum,
		eInLeaguePoint1,
		eInLeaguePoint2,
		eEndColiseum,
		
		eBeforeMerge,
		eMergeButton,
		eSacrificeSelect,
		eMergeExec,

		eBeforeCocktail,
		eCocktailButton,
		eCocktailExec,
		eCocktailEnd,

		eBeforePrologue,
		ePrologue1,
		ePrologue2,
		ePrologue3,
		eEndPrologue,

		eMax,
	};
	#endregion
}
