/*
 * Filters a card array by attribute and orders it by rarity, acquisition, level, HP, attack or
 * defence, either ascending or descending, with the unique card ID breaking ties. It also builds
 * the lists of owned cards that can be offered in a trade. Sort drops null entries and compares
 * cards through SortKey. The trade lists start from a copy of the player's card array and remove
 * cards that are already chosen.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// カード一覧の並び替え・属性絞り込みの種類
/// </summary>
public class CardSort
{
	/// <summary>並び順("TEX_PARAM_SORT_S_00" から順に対応)</summary>
	public enum ESortOrder
	{
		/// <summary>
		/// Keep the Hi/Low pairs in this order: Sort sorts descending for even values, and SortKey
		/// maps both members of each pair to one key.
		/// </summary>
		eRare_Hi,
		eRare_Low,
		eGet_New,
		eGet_Old,
		eLevel_Hi,
		eLevel_Low,
		eHp_Hi,
		eHp_Low,
		eAtk_Hi,
		eAtk_Low,
		eDef_Hi,
		eDef_Low,
	}

	/// <summary>属性の絞り込み</summary>
	public enum ESortAttr
	{
		eAll,
		eFire,
		eWater,
		eSoil,
		eThunder,
		eWind,
		ePoison,
		eUndead,
		eMachine,
		eNaught,
	}

	/// <summary>
	/// 属性で絞り込み(eAll は全部。それ以外は値がマスターの attribute)、並び順で並べた一覧。
	/// 同じ値のカードは固有IDの順。
	/// </summary>
	public static List<CardInfo> Sort( CardInfo[] cards, ESortOrder order, ESortAttr attr )
	{
		List<CardInfo> list = new List<CardInfo>();
		foreach( CardInfo c in cards )
		{
			if( c != null && ( attr == ESortAttr.eAll || (int)c.BaseCard.Attr == (int)attr ) )
			{
				list.Add( c );
			}
		}
		// 偶数が降順(_Hi, _New)、奇数が昇順
		int sign = ( (int)order % 2 == 0 ) ? -1 : 1;
		// Example: eHp_Hi is 6, which is even, so sign is -1 and a card with 500 HP comes before
		// one with 300. Cards with equal HP fall through to the lower UniqueCardID first,
		// whichever direction was chosen.
		list.Sort( delegate( CardInfo x, CardInfo y )
		{
			int r = SortKey( x, order ).CompareTo( SortKey( y, order ) ) * sign;
			return r != 0 ? r : x.UniqueCardID.CompareTo( y.UniqueCardID );
		} );
		return list;
	}

	/// <summary>
	/// Anything not matched in the switch sorts by Def. That covers eDef_Hi, eDef_Low and any
	/// out-of-range value.
	/// </summary>
	private static long SortKey( CardInfo c, ESortOrder order )
	{
		switch( order )
		{
		case ESortOrder.eRare_Hi:	case ESortOrder.eRare_Low:	return (long)c.BaseCard.Rank;
		case ESortOrder.eGet_New:	case ESortOrder.eGet_Old:	return (long)c.RegisterDate;
		case ESortOrder.eLevel_Hi:	case ESortOrder.eLevel_Low:	return c.Level;
		case ESortOrder.eHp_Hi:		case ESortOrder.eHp_Low:	return c.HP;
		case ESortOrder.eAtk_Hi:	case ESortOrder.eAtk_Low:	return c.Atk;
		}
		return c.Def;
	}

	/// <summary>
	/// 交換・プレゼントに出せる所持カード。registered に登録済みのカードは除く
	/// (交換不可のカードも含めて返し、選ぶときに断る)。
	/// </summary>
	public static List<CardInfo> GetTradeCardList( AttachmentInfo[] registered )
	{
		List<CardInfo> list = new List<CardInfo>( GameMng.Inst.PlayerInfo.Card.GetCardAry() );
		// A registered entry removes a card only when its isCard flag is set, so attachments that
		// are not cards never remove anything. Matching is by UniqueCardID.
		list.RemoveAll( card => Array.Exists( registered, a => a.isCard && a.Card.UniqueCardID == card.UniqueCardID ) );
		return list;
	}

	/// <summary>
	/// 相手が求めるカード(request)と同じ種類の交換できる所持カード。selected で選び済みのものは除く。
	/// </summary>
	public static List<CardInfo> GetTradeOtherRequestList( AttachmentInfo request, CardInfo[] selected )
	{
		List<CardInfo> list = new List<CardInfo>( GameMng.Inst.PlayerInfo.Card.GetCardAry() );
		list.RemoveAll( card => card.BaseCard.TemplateID != request.TemplateId || card.BaseCard.DisableTrade
			|| Array.Exists( selected, s => s.UniqueCardID == card.UniqueCardID ) );
		return list;
	}
}
