/*
 * Rebuilt in full from the whole item list on every UpdateFrom. Items with a zero or negative
 * count are skipped, and items for which CreateCocktail returns null are left out, so the list
 * holds only cocktails actually held.
 */
using System.Collections.Generic;

/// <summary>
/// 所持しているカクテルの一覧(所持アイテムから作る)
/// </summary>
public class PlayerCocktailInfo
{
	private List<CocktailInfo> m_List = new List<CocktailInfo>();

	/// <summary>
	/// 所持アイテムのうち1個以上あるカクテルで作り直す。
	/// </summary>
	public void UpdateFrom( List<ItemInfo> items )
	{
		m_List.Clear();
		foreach( ItemInfo item in items )
		{
			if( item.Item_Count <= 0 )
			{
				continue;
			}
			CocktailInfo cocktail = CocktailInfo.CreateCocktail( item.TemplateID, item.ItemIndex, item.Item_Count );
			if( cocktail != null )
			{
				m_List.Add( cocktail );
			}
		}
	}

	public int GetCocktailNum()
	{
		return m_List.Count;
	}

	public CocktailInfo GetCocktail( int idx )
	{
		return m_List[idx];
	}

	/// <summary>
	/// 指定カクテルの所持数(持っていなければ0)
	/// </summary>
	public int GetCnt( int templateId )
	{
		int cnt = 0;
		foreach( CocktailInfo info in m_List )
		{
			if( info.TemplateID == templateId )
			{
				// Counts are summed over all entries, so two entries of one template with counts 2
				// and 3 give 5.
				cnt += info.Number;
			}
		}
		return cnt;
	}
}
