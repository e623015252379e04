/// <summary>
/// カードの定義
/// </summary>
public class CardDefine
{
	/// <summary>レア度(マスターの rarity と同じ値。星の数 - 1)</summary>
	public enum ERank
	{
		eRank1,
		eRank2,
		eRank3,
		eRank4,		// SR
		eRank5,		// UR
		eRankMax,
	}

	/// <summary>特別(マスターの special と同じ値)</summary>
	public enum ESpecial
	{
		eNone,
		eMiddle,
		eStrong,
		eMightiy,
	}

	/// <summary>合成計算用のランク</summary>
	public enum ECalcRank
	{
		Bronze,
		Silver,
		Gold,
	}

	/// <summary>
	/// 性格の表示名("CARD_PARAM_TYPE_00" など)
	/// </summary>
	public static string GetPersonality( int personality )
	{
		return Localization.Localize( "CARD_PARAM_TYPE_" + personality.ToString( "00" ) );
	}
}
