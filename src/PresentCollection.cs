/*
 * Holds the present box as a list of PresentInfo plus a server-reported total, and serves the list
 * in pages of 50. A page from the server normally replaces the list. Between StartCollect and
 * EndCollect, pages are merged so several pages add up. IndexCache snapshots the current indexes
 * so receiving can walk fixed pages while Remove shrinks the list. Init must run first, because
 * both lists are null until then.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// プレゼントボックスの一覧。50件ずつのページで取得・受け取りをする。
/// TotalCount はサーバーが知らせる総数で、手元に取得済みの件数とは別。
/// </summary>
public class PresentCollection
{
	private const int PAGE_SIZE = 50;

	private List<PresentInfo> m_List;
	private List<int> m_IndexCache;
	/// <summary>
	/// While true, UpdateFrom merges each page into the list instead of clearing the list first.
	/// </summary>
	private bool m_IsCollecting;

	public int TotalCount { get; private set; }

	/// <summary>IndexCache で控えた件数</summary>
	public int CacheNum { get { return m_IndexCache.Count; } }

	public void Init()
	{
		m_List = new List<PresentInfo>();
		m_IndexCache = new List<int>();
		TotalCount = 0;
	}

	public void Disose()
	{
		m_List.Clear();
		m_IndexCache.Clear();
	}

	public void Clear()
	{
		m_List.Clear();
		m_IndexCache.Clear();
	}

	/// <summary>全ページ取り直しの開始。手元の一覧を空にし、以後のページを足していく。</summary>
	public void StartCollect()
	{
		m_List.Clear();
		m_IsCollecting = true;
	}

	/// <summary>全ページ取り直しの終わり。以後のページ取得は一覧を置き換える。</summary>
	public void EndCollect()
	{
		m_IsCollecting = false;
	}

	public PresentInfo GetInfoByIndex( int idx )
	{
		return m_List.Find( i => i.index == idx );
	}

	public void AddInfo( RocPresentInfo rocPresentInfo )
	{
		m_List.Add( new PresentInfo( rocPresentInfo ) );
	}

	/// <summary>受け取ったプレゼントを外し、総数を1減らす。</summary>
	public void Remove( int idx )
	{
		// Removing an index that is not in the list, or removing when the total is already 0,
		// leaves TotalCount unchanged.
		if( m_List.RemoveAll( i => i.index == idx ) > 0 && TotalCount > 0 )
		{
			TotalCount--;
		}
	}

	public PresentInfo[] ToArray()
	{
		return m_List.ToArray();
	}

	/// <summary>page ページ目(50件)</summary>
	public PresentInfo[] ToArray( int page )
	{
		// Example with 120 entries: page 2 starts at 100 and returns min(50, 20) = 20 entries,
		// while page 3 starts at 150 and returns an empty array.
		int start = page * PAGE_SIZE;
		if( start >= m_List.Count )
		{
			return new PresentInfo[0];
		}
		return m_List.GetRange( start, System.Math.Min( PAGE_SIZE, m_List.Count - start ) ).ToArray();
	}

	/// <summary>
	/// 今ある番号を控える。一括受け取り中は一覧が減っていくので、控えからページを作る。
	/// </summary>
	public void IndexCache()
	{
		m_IndexCache.Clear();
		foreach( PresentInfo info in m_List )
		{
			m_IndexCache.Add( info.index );
		}
	}

	/// <summary>控えの page ページ目の番号</summary>
	public int[] GetGainListFromIndexCache( int page )
	{
		int start = page * PAGE_SIZE;
		if( start >= m_IndexCache.Count )
		{
			return new int[0];
		}
		return m_IndexCache.GetRange( start, System.Math.Min( PAGE_SIZE, m_IndexCache.Count - start ) ).ToArray();
	}

	public void UpdateFrom( RocPlayerAsync rocPlayerAsync )
	{
		TotalCount = rocPlayerAsync.PresentCount;
	}

	/// <summary>
	/// 一覧の1ページ分。取り直し中でなければ一覧をこのページで置き換える。
	/// 同じ番号は置き換え、無いものは追加する。
	/// </summary>
	public void UpdateFrom( RocPresentList rocPresentList )
	{
		// The total is taken before the null check, so a page with no list still updates
		// TotalCount and, outside a collect, still empties the list.
		TotalCount = rocPresentList.PresentTotalCount;
		if( !m_IsCollecting )
		{
			m_List.Clear();
		}
		if( rocPresentList.PresentList == null )
		{
			return;
		}
		foreach( RocPresent rocPresent in rocPresentList.PresentList )
		{
			int n = m_List.FindIndex( i => i.index == rocPresent.Index );
			if( n != -1 )
			{
				// 詳細を受け取り済みのものはそのまま残す
				if( !m_List[n].isChecked )
				{
					m_List[n] = new PresentInfo( rocPresent );
				}
			}
			else
			{
				m_List.Add( new PresentInfo( rocPresent ) );
			}
		}
	}
}
