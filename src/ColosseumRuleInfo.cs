/*
 * Loads every league rule row of one colosseum template from the master, each with its list of
 * banned card template IDs. It keeps the rows both in table order and in display order. The
 * accessors return null for an out-of-range index or a name index that is not found. ColosseumMng
 * builds a new one on each colosseum update and reads LeagueNum for isRuleActive.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// 開催中コロシアムのリーグ参加ルール(Tm_colosseum_league と Tm_colosseum_league_filter).
/// In the count columns a negative value means no limit; in the level columns 0 means none.
/// </summary>
public class ColosseumRuleInfo
{
	/// <summary>リーグ1つ分のデッキ条件</summary>
	public class RuleDetail
	{
		private Tm_colosseum_league_list m_Tm;
		/// <summary>
		/// This list is filled once in the constructor from the filter rows matching this colosseum
		/// and league.
		/// </summary>
		private List<int> m_DisableCard = new List<int>();	// 参加できないカードのテンプレートID

		public RuleDetail( Tm_colosseum_league_list tm )
		{
			m_Tm = tm;
			foreach( Tm_colosseum_league_filter_list filter in ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueFilter( tm.colosseum_template_id, tm.league_index ) )
			{
				m_DisableCard.Add( filter.card_template_id );
			}
		}

		public int NameIdx { get { return m_Tm.name_index; } }
		public int DisplayIdx { get { return m_Tm.sort_index; } }
		public int CardNumMin { get { return m_Tm.card_count_min; } }
		public int CardNumMax { get { return m_Tm.card_count_max; } }
		/// <summary>同じカードの重複禁止</summary>
		public bool isSame { get { return m_Tm.card_same != 0; } }
		/// <summary>
		/// Level bounds use 0 for none, so only a positive value counts as a limit.
		/// </summary>
		public bool isLowLimitLv { get { return m_Tm.card_level_start > 0; } }
		public int LowLimitLv { get { return m_Tm.card_level_start; } }
		public bool isMaxLimitLv { get { return m_Tm.card_level_end > 0; } }
		public int MaxLimitLv { get { return m_Tm.card_level_end; } }
		/// <summary>
		/// Count limits use a negative value for none. A value of 0 is a real limit that admits no
		/// card of that kind.
		/// </summary>
		public bool isLimitSR { get { return m_Tm.card_count_sr >= 0; } }
		public int LimitSR { get { return m_Tm.card_count_sr; } }
		public bool isLimitUR { get { return m_Tm.card_count_ur >= 0; } }
		public int LimitUR { get { return m_Tm.card_count_ur; } }
		public bool isLimitS0 { get { return m_Tm.card_count_s0 >= 0; } }
		public int LimitS0 { get { return m_Tm.card_count_s0; } }
		public bool isLimitS1 { get { return m_Tm.card_count_s1 >= 0; } }
		public int LimitS1 { get { return m_Tm.card_count_s1; } }
		public bool isLimitS2 { get { return m_Tm.card_count_s2 >= 0; } }
		public int LimitS2 { get { return m_Tm.card_count_s2; } }
		/// <summary>SR以上のカードの上限枚数</summary>
		public int RareCapacity { get { return m_Tm.card_count_sur; } }
		/// <summary>指定特別(card_bit_special)のカードの上限枚数</summary>
		public int EliteCapacity { get { return m_Tm.card_count_special; } }

		/// <summary>このリーグに出せないカードか</summary>
		public bool IsDisable( CardInfo card )
		{
			return m_DisableCard.Contains( card.BaseCard.TemplateID );
		}

		/// <summary>SR以上の枚数制限の対象か</summary>
		public bool IsRareLimitCard( CardInfo card )
		{
			// A negative card_count_sur turns the check off. Otherwise, ranks from eRank4 up
			// count, by enum order.
			return m_Tm.card_count_sur >= 0 && (int)card.BaseCard.Rank >= (int)CardDefine.ERank.eRank4;
		}

		/// <summary>特別の枚数制限の対象か(card_bit_special の bit が特別の値)</summary>
		public bool IsEliteLimitCard( CardInfo card )
		{
			CardDefine.ESpecial special = card.BaseCard.Special;
			// Example: special value 3 is tested against bit 1 << 3 = 8, so card_bit_special
			// values 8 and 12 include it and 4 does not. eNone never counts, and a negative
			// card_count_special turns the check off.
			return m_Tm.card_count_special >= 0 && special != CardDefine.ESpecial.eNone
				&& ( m_Tm.card_bit_special & ( 1 << (int)special ) ) != 0;
		}
	}

	private List<RuleDetail> m_RuleList = new List<RuleDetail>();		// テーブル順
	private List<RuleDetail> m_DisplayList;								// 表示順

	public ColosseumRuleInfo( int colosseumTemplateId )
	{
		foreach( Tm_colosseum_league_list tm in ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeagueList( colosseumTemplateId ) )
		{
			m_RuleList.Add( new RuleDetail( tm ) );
		}
		// The display copy shares the same RuleDetail objects. List.Sort is not stable, so rows
		// with equal sort_index may appear in either order.
		m_DisplayList = new List<RuleDetail>( m_RuleList );
		m_DisplayList.Sort( ( a, b ) => a.DisplayIdx.CompareTo( b.DisplayIdx ) );
	}

	public int LeagueNum { get { return m_RuleList.Count; } }

	/// <summary>範囲外はnull</summary>
	public RuleDetail GetRuleAt( int idx )
	{
		return ( idx >= 0 && idx < m_RuleList.Count ) ? m_RuleList[idx] : null;
	}

	public RuleDetail GetRuleAtDisplayIdx( int idx )
	{
		return ( idx >= 0 && idx < m_DisplayList.Count ) ? m_DisplayList[idx] : null;
	}

	/// <summary>該当なしはnull</summary>
	public RuleDetail GetRuleAtNameIdx( int nameIdx )
	{
		// Returns the first row in table order with that name index.
		return m_RuleList.Find( r => r.NameIdx == nameIdx );
	}
}
