/*
 * Keeps a flat list of held item entries keyed by ItemIndex and rebuilds the cocktail list after
 * each change made here. A full list reply replaces everything, while single change notices edit
 * one entry by index. Lookups by template search every entry, and GetCnt sums the counts of all
 * entries that share a template.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// 所持アイテム(回復薬・カクテル・チケットなど)。ITEM_GET_LIST で丸ごと、増減通知で1件ずつ更新する。
/// </summary>
public class PlayerItemInfo
{
	private List<ItemInfo> m_Items = new List<ItemInfo>();
	private PlayerCocktailInfo m_Cocktail = new PlayerCocktailInfo();

	public PlayerCocktailInfo Cocktail { get { return m_Cocktail; } }

	/// <summary>
	/// 所持している回復薬(持っていなければ null)
	/// </summary>
	public ItemInfo Medicine
	{
		get
		{
			List<ItemInfo> list = FindItem( ServerDefine.PLAYER_INVALID_ID );
			return list.Find( i => i.Item_Count > 0 );
		}
	}

	public void Clear()
	{
		m_Items.Clear();
		m_Cocktail.UpdateFrom( m_Items );
	}

	/// <summary>
	/// アイテムマスターの type が一致する所持アイテム
	/// </summary>
	public List<ItemInfo> FindItem( ServerDefine itemType )
	{
		return m_Items.FindAll( i => i.Type == (int)itemType );
	}

	/// <summary>
	/// 指定テンプレートのアイテムを1個以上持っていればそれを返す。
	/// </summary>
	public ItemInfo FindItem( int templateId )
	{
		// Returns the first entry of that template with a positive count, passing over entries at
		// zero.
		return m_Items.Find( i => i.TemplateID == templateId && i.Item_Count > 0 );
	}

	public int GetCnt( int templateId )
	{
		int cnt = 0;
		foreach( ItemInfo item in m_Items )
		{
			if( item.TemplateID == templateId )
			{
				cnt += item.Item_Count;
			}
		}
		return cnt;
	}

	public void UpdateFrom( RocItemList rocItemList )
	{
		m_Items.Clear();
		if( rocItemList != null && rocItemList.ItemList != null )
		{
			foreach( RocItem rocItem in rocItemList.ItemList )
			{
				m_Items.Add( new ItemInfo( rocItem ) );
			}
		}
		m_Cocktail.UpdateFrom( m_Items );
	}

	/// <summary>
	/// 1件の個数変化。Index が同じものを書き換え、無ければ追加し、0個になったら外す。
	/// </summary>
	public void UpdateFrom( RocValueInfo rocValueInfo )
	{
		if( rocValueInfo == null )
		{
			return;
		}

		// Entries are matched by ItemIndex rather than template, so separate stacks of one
		// template stay separate.
		int idx = m_Items.FindIndex( i => i.ItemIndex == rocValueInfo.ItemIndex );
		// Example: NowValue 0 removes the entry if it exists and does nothing otherwise. NowValue
		// 5 overwrites an existing count or adds a new entry with a count of 5.
		if( rocValueInfo.NowValue <= 0 )
		{
			if( idx != -1 )
			{
				m_Items.RemoveAt( idx );
			}
		}
		else if( idx != -1 )
		{
			m_Items[idx].Item_Count = rocValueInfo.NowValue;
		}
		else
		{
			m_Items.Add( new ItemInfo( (int)rocValueInfo.ItemTemplateId, rocValueInfo.ItemIndex, rocValueInfo.NowValue ) );
		}
		m_Cocktail.UpdateFrom( m_Items );
	}

	public void UpdateFrom( RocValueInfo[] rocValueInfos )
	{
		if( rocValueInfos == null )
		{
			return;
		}
		foreach( RocValueInfo info in rocValueInfos )
		{
			UpdateFrom( info );
		}
	}
}
