/*
 * Pages a list that the subclass fills. ToArray cuts out one page, and GetIndexNum rounds an item
 * count up to whole pages. isNext and isPrev compare Index with that page count.
 */
using System.Collections.Generic;

/// <summary>
/// ページ分けして見せる一覧の基底。1ページの件数は派生クラスが GetListParIndex で決め、
/// Index が今見ているページ。
/// </summary>
public abstract class IListBinder<T>
{
	protected List<T> m_List = new List<T>();

	/// <summary>今のページ(0から)</summary>
	public int Index { get; set; }

	/// <summary>
	/// With an empty list the page count is 0, so isNext is false.
	/// </summary>
	public bool isNext { get { return Index < GetIndexNum( m_List.Count ) - 1; } }
	public bool isPrev { get { return Index > 0; } }

	/// <summary>idx ページ目の要素</summary>
	public T[] ToArray( int idx )
	{
		int par = GetListParIndex();
		int start = idx * par;
		// A negative or past-the-end page yields an empty array, and the last page is cut short.
		// For example, with 50 per page and 120 items, page 2 starts at 100 and holds 20.
		if( idx < 0 || start >= m_List.Count )
		{
			return new T[0];
		}
		return m_List.GetRange( start, System.Math.Min( par, m_List.Count - start ) ).ToArray();
	}

	/// <summary>count 件を収めるページ数(切り上げ)。例: 1ページ50件で 120件なら 3。</summary>
	public int GetIndexNum( int count )
	{
		int par = GetListParIndex();
		return ( count + par - 1 ) / par;
	}

	protected abstract int GetListParIndex();
}
