/*
 * Wraps an item master row whose type lies in the cocktail range 1–7 (eHP to eAbility) and exposes
 * its stats, trade flag and localized text. The factories look the row up in ParamManager. When
 * the row is missing or its type is out of range, a factory returns null or skips it, so every
 * instance holds a non-null row whose type is in range.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// カクテル(ステータス上昇アイテム、アイテム種別 1～7)の情報。
/// 所持アイテムから作ると ItemIndex と Number(所持数)が入る。
/// </summary>
public class CocktailInfo
{
	private Tm_item_list m_Tm;

	/// <summary>
	/// The constructor is private so that only the factories, which check IsCocktail first, can
	/// create an instance.
	/// </summary>
	private CocktailInfo( Tm_item_list tm, int itemIndex, int number )
	{
		m_Tm = tm;
		ItemIndex = itemIndex;
		Number = number;
	}

	/// <summary>
	/// テンプレートIDから作る。カクテルでなければ null。
	/// </summary>
	public static CocktailInfo CreateCocktail( int templateId )
	{
		// Item index and count stay zero for an entry that was not taken from the inventory.
		return CreateCocktail( templateId, 0, 0 );
	}

	public static CocktailInfo CreateCocktail( int templateId, int itemIndex, int number )
	{
		Tm_item_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( templateId );
		if( !IsCocktail( tm ) )
		{
			return null;
		}
		return new CocktailInfo( tm, itemIndex, number );
	}

	/// <summary>
	/// マスターにある全カクテル(マスター順)
	/// </summary>
	public static CocktailInfo[] CreateCocktailList()
	{
		List<CocktailInfo> list = new List<CocktailInfo>();
		foreach( Tm_item_list tm in ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList() )
		{
			if( IsCocktail( tm ) )
			{
				list.Add( new CocktailInfo( tm, 0, 0 ) );
			}
		}
		return list.ToArray();
	}

	private static bool IsCocktail( Tm_item_list tm )
	{
		// Example: type 7 (eAbility) passes, while types 0 and 8 fail.
		return tm != null && tm.type >= (int)CocktailDefine.EStatus.eHP && tm.type <= (int)CocktailDefine.EStatus.eAbility;
	}

	public int TemplateID	{ get { return m_Tm.item_template_id; } }
	public int ItemIndex	{ get; private set; }
	/// <summary>所持数</summary>
	public int Number		{ get; private set; }

	/// <summary>
	/// The cast always yields a defined EStatus, since the factories admit only types 1–7.
	/// </summary>
	public CocktailDefine.EStatus Status	{ get { return (CocktailDefine.EStatus)m_Tm.type; } }

	/// <summary>上昇値。アビリティのカクテルでは習得するアビリティのテンプレートID。</summary>
	public int RiseVal		{ get { return m_Tm.value; } }

	/// <summary>使えるカードの属性(-1 は属性なし)</summary>
	public int AttributeNo	{ get { return m_Tm.attribute; } }
	public GameDefine.EAttr Attribute	{ get { return (GameDefine.EAttr)m_Tm.attribute; } }

	public bool isDisableTrade	{ get { return m_Tm.disable_trade != 0; } }

	public string Name			{ get { return LocalizeName.ItemName( TemplateID ); } }
	public string Description	{ get { return LocalizeName.ItemInfo( TemplateID ); } }
}
