/*
 * A read-only view over one card master row. Every property reads the stored row on each access,
 * and the enum properties cast its raw integers without range checks. GetBaseCard is the usual
 * entry point and returns null when the template ID is not in the master, so callers such as
 * CardInfo test for null before reading stats.
 */
using ZALDENEX.Net;

/// <summary>
/// カードの基本情報(カードマスター1行分)
/// </summary>
public class BaseCardData
{
	/// <summary>
	/// Set once in the constructor and never replaced. It must not be null, since every property
	/// dereferences it.
	/// </summary>
	private Tm_card_list m_Tm;

	public BaseCardData( Tm_card_list tm )
	{
		m_Tm = tm;
	}

	/// <summary>
	/// テンプレートIDからカードの基本情報を作る。マスターに無ければ null。
	/// </summary>
	public static BaseCardData GetBaseCard( int templateId )
	{
		// The false flag is passed straight through to GetTmCardList. A missing row gives a null
		// result rather than an object with no row.
		Tm_card_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( templateId, false );
		return tm != null ? new BaseCardData( tm ) : null;
	}

	public int TemplateID		{ get { return m_Tm.card_template_id; } }
	public string Name			{ get { return LocalizeName.CardName( m_Tm.card_template_id ); } }
	/// <summary>
	/// Rarity is cast directly, so a master value outside ERank becomes an unnamed enum value
	/// rather than an error.
	/// </summary>
	public CardDefine.ERank Rank		{ get { return (CardDefine.ERank)m_Tm.rarity; } }
	public CardDefine.ESpecial Special	{ get { return (CardDefine.ESpecial)m_Tm.special; } }
	public GameDefine.EAttr Attr		{ get { return (GameDefine.EAttr)m_Tm.attribute; } }
	/// <summary>
	/// The key uses the attribute number with two digits. For example, attribute 3 gives
	/// "CARD_PARAM_ATTR_03".
	/// </summary>
	public string Attr_Name		{ get { return Localization.Localize( "CARD_PARAM_ATTR_" + m_Tm.attribute.ToString( "00" ) ); } }
	public int Silhouette		{ get { return m_Tm.silhouette; } }
	/// <summary>図鑑用シルエットの番号。-1 なら無し。</summary>
	public int Silhouette_Collection	{ get { return m_Tm.silhouette_collection_id; } }
	/// <summary>出現するハントフィールドの名前</summary>
	public string HuntStageName	{ get { return LocalizeName.HuntFieldName( m_Tm.hunt_template_id ); } }

	/// <summary>
	/// Any nonzero master flag counts as set.
	/// </summary>
	public bool DisableTrade		{ get { return m_Tm.disable_trade != 0; } }
	public bool DisableReincarnate	{ get { return m_Tm.disable_reincarnate_base != 0; } }

	/// <summary>ラストスキル</summary>
	public int Ability	{ get { return m_Tm.ability; } }
	public int Ability0	{ get { return m_Tm.ability_0; } }
	public int Ability1	{ get { return m_Tm.ability_1; } }
	public int Ability2	{ get { return m_Tm.ability_2; } }
	public int Ability3	{ get { return m_Tm.ability_3; } }
	public int Ability4	{ get { return m_Tm.ability_4; } }

	// レベル1のステータス
	public int BaseHP	{ get { return m_Tm.hp_min; } }
	public int BaseMP	{ get { return m_Tm.mp_min; } }
	public int BaseAtk	{ get { return m_Tm.atk_min; } }
	public int BaseDef	{ get { return m_Tm.def_min; } }
	public int BaseSpd	{ get { return m_Tm.spd_min; } }
	public int BaseInt	{ get { return m_Tm.int_min; } }

	// 最大レベルのステータス
	public int MaxHP	{ get { return m_Tm.hp_max; } }
	public int MaxMP	{ get { return m_Tm.mp_max; } }
	public int MaxAtk	{ get { return m_Tm.atk_max; } }
	public int MaxDef	{ get { return m_Tm.def_max; } }
	public int MaxSpd	{ get { return m_Tm.spd_max; } }
	public int MaxInt	{ get { return m_Tm.int_max; } }
}
