/*
 * One ability, fetched from the ability master by template ID when constructed. Name and
 * description come from the ability-name master on each access, and every value read falls back to
 * 0 or an empty string when its master row is missing.
 */
using ZALDENEX.Net;

/// <summary>
/// アビリティ情報(アビリティマスター1行分)。マスターに無いIDは種別・エフェクト・バフがすべて0になる。
/// </summary>
public class AbilityInfo
{
	private Tm_ability_list m_Tm;

	public AbilityInfo( int templateId )
	{
		TemplateID = templateId;
		// This may be null for an unknown ID, which is why each getter below checks it.
		m_Tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList( templateId );
	}

	public int TemplateID { get; private set; }

	// 名前と説明(アビリティ名マスター。無ければ空)
	public string Name			{ get { Tm_ability_name_list n = NameTm; return n != null ? n.name : string.Empty; } }
	public string Description	{ get { Tm_ability_name_list n = NameTm; return n != null ? n.description : string.Empty; } }
	/// <summary>
	/// Not cached: each Name or Description read looks the row up again.
	/// </summary>
	private Tm_ability_name_list NameTm	{ get { return ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityNameList( TemplateID ); } }

	/// <summary>アビリティ種別(サーバーのバトルイベント種別)</summary>
	public int Type			{ get { return m_Tm != null ? m_Tm.type : 0; } }
	public int EffectId1	{ get { return m_Tm != null ? m_Tm.effect_id_1 : 0; } }
	public int EffectId2	{ get { return m_Tm != null ? m_Tm.effect_id_2 : 0; } }
	public int AtkEffectId	{ get { return m_Tm != null ? m_Tm.atk_effect_id : 0; } }
	public int DefEffectId	{ get { return m_Tm != null ? m_Tm.def_effect_id : 0; } }

	/// <summary>
	/// 指定ステータスのバフ値(0なら変化なし、負ならデバフ)
	/// </summary>
	public int GetBufStatus( AbilityDefine.EStatus status )
	{
		if( m_Tm == null )
		{
			return 0;
		}

		// Any value outside these four cases falls through and returns 0.
		switch( status )
		{
		case AbilityDefine.EStatus.eAtk:	return m_Tm.buf_atk;
		case AbilityDefine.EStatus.eDef:	return m_Tm.buf_def;
		case AbilityDefine.EStatus.eSpd:	return m_Tm.buf_spd;
		case AbilityDefine.EStatus.eInt:	return m_Tm.buf_int;
		}
		return 0;
	}
}
