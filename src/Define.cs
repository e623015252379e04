/// <summary>
/// アプリ全体の定義
/// </summary>
public class Define
{
	// ローカル保存データの暗号キー
	public const string CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";

	/// <summary>
	/// シーン種別. The level loaded for a value is its name without the leading "e"
	/// (eHome loads "Home"), see AppMng.SetNextScene.
	/// </summary>
	public enum EScene
	{
		eTitle = 0,
		eHome,
		eHunt,
		eHuntResult,
		eColosseum,
		eCardBattle,
		eMedalExchange,
		eMission,
		eDeckEdit,
		eZombieSelect,
		eCharSelect,
		ePay,
		eZombieMergeEmpower,
		eZukan,
		eCampaign,
		eAzito,		// アクセス(フレンド・プレゼント・メッセージ・トレード)
		eMax
	}
}
