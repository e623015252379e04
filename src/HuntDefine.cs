/// <summary>
/// ハント共通の定義
/// </summary>
public class HuntDefine
{
	/// <summary>
	/// ステージギミックの番号 (HuntInfo.StageGimmick)。名前はモデル名の頭に使われる ("eNewYork" + "_Barrel")。
	/// eMax 以上はイベントステージ。
	/// </summary>
	public enum EStage
	{
		eNewYork = 0,		// 常時フレイム、樽
		eFlameThrower,		// フレイムスロワー
		eCasino,			// カジノドラム
		eCarrier,			// 救援物資
		eBallPark,			// スタジアム
		ePrison,			// 脱獄(犬)
		eMetroEx,			// 地下鉄(グレネード)
		eSumiceTown,
		eSumiceCastle,
		eMax,
	}

	public enum EBoss
	{
		eCreature,
	}

	public enum EEnemyType
	{
		eWalker,			// 歩き回る
		eHunter,			// 追いかけてくる
		eAttacker,			// 攻撃してくる
		eStrTop,			// 上から直進
		eStrRoof,			// 屋根から直進
	}

	/// <summary>照準が当たっているもの</summary>
	public enum EHitColi
	{
		eNone,
		eEnemy,
		eGimmick,
		eThrow,
	}

	/// <summary>倒し方</summary>
	public enum EResType
	{
		eNormal,
		eCritical,			// 弱点 / 犬
		eGimmick,			// 樽・フレイム
		eBomGun,			// グレネード
		eCharity,			// 1枚も取れなかった時のおまけ
	}
}
