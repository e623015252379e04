/*
 * Builds a player's card collection book from server data. UpdateCollectionInfo clears the stored
 * server page lists and sends a request. Once it succeeds, it builds one PlayerCollectionPageInfo
 * per list gathered through UpdateFrom, ranks pages by bonus collection_id, records pages whose
 * bonus state equals first-issued, and totals collected cards. Index queries then map a content
 * entry to a start page and a range of ranks, and sum card counts over it.
 * PlayerCollectionCardInfo wraps one card slot and its optional server record. Init must run
 * before UpdateCollectionInfo or UpdateFrom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

//===================================
// 図鑑の各カード情報
//===================================
public class PlayerCollectionCardInfo
{
	//---------------------------------
	// ページを取得
	//---------------------------------
	public int Page { get; private set; }
	
	//---------------------------------
	// インデックスを取得
	//---------------------------------
	public int Index { get; private set; }
	
	//---------------------------------
	// カード情報を取得
	//---------------------------------
	private BaseCardData m_BaseCardData;
	public BaseCardData BaseCardData
	{
		get { return m_BaseCardData; }
		// The setter discards its value. Only the constructor sets the card data.
		private set { }
	}
	
	//---------------------------------
	// 取得カード情報
	//---------------------------------
	private RocCollectionCard m_RocCollectionCard;

	//---------------------------------
	// カードを取得済み？
	//---------------------------------
	public bool	Collected
	{
		// A card counts as collected exactly when a server record was supplied.
		get { return m_RocCollectionCard != null; }
		private set { }
	}

	//---------------------------------
	// 取得時刻
	//---------------------------------
	public UInt64 RegisterDate
	{
		get
		{
			if(Collected)
			{
				return m_RocCollectionCard.RegisterDate;
			}
			// Uncollected cards report 0.
			return 0;
		}
		private set
		{
		}
	}
	
	//---------------------------------
	// コンストラクタ
	//---------------------------------
	public PlayerCollectionCardInfo(int page, int index, BaseCardData baseCardData, RocCollectionCard rocCollectionCard)
	{
		Page = page;
		Index = index;
		m_BaseCardData = baseCardData;
		m_RocCollectionCard = rocCollectionCard;
	}
}

//===================================
// プレイヤーの図鑑
//===================================
public class PlayerCollectionInfo
{
	private Tm_collection_content			m_TmCollectionContent;
	private Tm_collection_bonus				m_TmCollectionBonus;
	/// <summary>
	/// Cleared at the start of UpdateCollectionInfo. UpdateFrom appends to it, one entry per page.
	/// </summary>
	private List<RocCollectionCardlist>		m_RocList			= null;
	
	private int								m_PageNum			= 0;
	/// <summary>
	/// Indexed by page number and rebuilt on each successful update.
	/// </summary>
	private	PlayerCollectionPageInfo[]		m_PageInfoAry		= null;
	
	//-------------------------
	// 更新する度に、達成できたページを追加していく
	//-------------------------
	private	List<int>						m_CompletePage		= null;
	
	//-------------------------
	// 総所持カード数
	//-------------------------
	private int								m_CollectionNum		= 0;
	/// <summary>
	/// The setter discards its value. The count is only recomputed in UpdateCollectionInfo.
	/// </summary>
	public	int CollectionNum	{ get { return m_CollectionNum; } set { } }
    
	//-------------------------
	// 図鑑の登録ＩＤを文字列で取得
	//-------------------------
	static public string	GetCollectionNumber(int page)
	{
		Tm_collection_bonus dataTableBonus = null;

		dataTableBonus = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_collection_bonus>();

		// A page past the bonus table returns empty. Otherwise the ID is six uppercase hex digits,
		// so collection_id 255 gives "0000FF".
		if(page >= dataTableBonus.items.Length)
		{
			return string.Empty;
		}
		
		Tm_collection_bonus_list dataListBonus = dataTableBonus.items[page];
		return dataListBonus.collection_id.ToString("X6");
	}

	//---------------------------------
	// 初期化
	//---------------------------------
	public void Init()
	{
		m_RocList = new List<RocCollectionCardlist>();
		
		m_CompletePage = new List<int>();
	}
	
	//---------------------------------
	// 後処理
	//---------------------------------
	public void Dispose()
	{
		if(m_CompletePage != null)
		{
			m_CompletePage.Clear();
			m_CompletePage = null;
		}
		
		if(m_PageInfoAry != null)
		{
			for(int loop = 0; loop < m_PageInfoAry.Length; ++loop)
			{
				if(m_PageInfoAry[loop] != null)
				{
					m_PageInfoAry[loop].Dispose();
					m_PageInfoAry[loop] = null;
				}
			}
			m_PageInfoAry = null;
		}
			
		if(m_RocList != null)
		{
			m_RocList.Clear();
			m_RocList = null;
		}
		
		m_TmCollectionContent = null;
		m_TmCollectionBonus = null;
	}
	
	//---------------------------------
	// 図鑑情報を更新
	//---------------------------------
	public void	UpdateCollectionInfo(Action<bool> didEnd, bool isIssue = true)
	{
		// m_nomble[p] is the rank of bonus row p. -1 marks rows not yet ranked.
		int[] m_nomble = null;
		
		m_TmCollectionContent = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_collection_content>();
		m_TmCollectionBonus = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_collection_bonus>();
		
		// 図鑑情報のクリアと新規取得
		m_RocList.Clear();
		ZALDENEXNetManager.SharedInstance.NetAPI.Collection.RequestCollectionGetCardListAll(isIssue,
																						(bool success) =>
		{
			if(success == false)
			{
				// On failure the previous page array and counts remain, though m_RocList has
				// already been cleared.
				didEnd(success);
				return;
			}
			
			// Page count is the number of lists received, not the size of the bonus table.
			m_PageNum = m_RocList.Count;
			m_PageInfoAry = new PlayerCollectionPageInfo[m_PageNum];
			m_nomble = new int[m_PageNum];
			
			for(int i = 0; i < m_PageNum; i++)
			{
				m_nomble[i] = -1;
			}
			
			for(int i = 0; i < m_PageNum; i++)
			{
				// Selection sort: each pass finds the smallest unranked collection_id among bonus
				// rows 0 to m_PageNum-1 and gives it rank i. IDs 30, 10 and 20 get ranks 2, 0 and
				// 1.
				int min = 999999999;
				int j = -1;
				for(int cnt = 0; cnt < m_PageNum; cnt++)
				{
					if(m_TmCollectionBonus.items[cnt].collection_id < min && m_nomble[cnt] == -1)
					{
						min = m_TmCollectionBonus.items[cnt].collection_id;
						j = cnt;
					}
				}
				m_nomble[j] = i;
			}
			
			for(int i = 0; i < m_PageNum; i++)
			{
				Tm_collection_bonus_list currentArray = null;
				// Picks the first bonus row whose page field equals i. If none matches, the page
				// gets a null row.
				foreach(Tm_collection_bonus_list checkArray in m_TmCollectionBonus.items)
				{
					if(i == checkArray.page)
					{
						currentArray = checkArray;
						break;
					}
				}
				// Page i pairs the rank of bonus row i with the i-th received list, so list order
				// defines page order.
				m_PageInfoAry[i] = new PlayerCollectionPageInfo(i, m_nomble[i], currentArray, m_RocList[i]);
			}
			
			m_CompletePage.Clear();
			
			for(int i = 0; i < m_RocList.Count; i++)
			{
				if(m_RocList[i].BonusIssued == ZukanDefine.BONUS_STATE_FIRST_ISSUED)
				{
					// Records page indices whose bonus was first issued on this fetch. Earlier
					// entries are dropped by the Clear above.
					m_CompletePage.Add(i);
				}
			}
			
			m_CollectionNum = 0;
			for(int i = 0; i < m_RocList.Count; i++)
			{
				// Total is the sum of CardList lengths across all received pages.
				m_CollectionNum = m_CollectionNum + m_RocList[i].CardList.Length;
			}
			
			didEnd(success);
		});
	}
	
	//---------------------------------
	// 図鑑の項目数を取得
	//---------------------------------
	public int GetIndexNum()
	{
		if(m_TmCollectionContent == null || m_TmCollectionContent.items == null)
		{
			// Returns 0 before the first update.
			return 0;
		}
		
		return m_TmCollectionContent.items.Length;
	}
	
	//---------------------------------
	// インデックスごとのカード数を取得
	//---------------------------------
	public void	GetCardNum(int idx, ref int collectNum, ref int totalNum)
	{
		int	iStartPage = GetIndexStartPage(idx);
		
		// Sums every page whose rank lies between the start page's rank and
		// GetIndexEndNomble(idx). With ranks 4 to 8, five pages contribute.
		int iStartIdx = m_PageInfoAry[iStartPage].Nomble;
		int iEndIdx = GetIndexEndNomble(idx);
		
		collectNum = 0;
		totalNum = 0;
		
		for(int i = iStartIdx; i <= iEndIdx; i++)
		{
			for(int j = 0; j < m_PageNum; j++)
			{
				if(m_PageInfoAry[j].Nomble == i)
				{
					collectNum = collectNum + m_PageInfoAry[j].CollectionCardNum;
					totalNum = totalNum + m_PageInfoAry[j].TotalCardNum;
				}
			}
		}
	}
	
	//---------------------------------
	// インデックスごとのページ番号を取得
	//---------------------------------
	public int		GetIndexStartPage(int idx)
	{
		if(idx >= GetIndexNum())
		{
			// An out-of-range idx falls back to page 0.
			return 0;
		}

		return m_TmCollectionContent.items[idx].page;
	}
	
	//---------------------------------
	// インデックスごとの最終番号を取得
	//---------------------------------
	public int		GetIndexEndNomble(int idx)
	{
		if(idx >= GetIndexNum())
		{
			return 0;
		}

		int iRes = 99999;
		// Looks for the smallest start-page rank greater than this entry's rank. The range ends
		// just before it. With start ranks 0, 4 and 9 among 12 pages, the entry at 4 ends at 8 and
		// the entry at 9 ends at 11.
		int iCnt = m_PageInfoAry[m_TmCollectionContent.items[idx].page].Nomble;
		
		for(int i = 0; i < GetIndexNum(); i++)
		{
			int iChk = m_PageInfoAry[m_TmCollectionContent.items[i].page].Nomble;
			
			if(iChk > iCnt && iChk < iRes)
			{
				iRes = iChk;
			}
		}
		
		// 最終ページだったら
		if(iRes == 99999)
		{
			// No later start rank exists, so the range runs to the last rank.
			return m_PageNum - 1;
		}
		
		return iRes - 1;
	}

	//---------------------------------
	// ページ数を取得
	//---------------------------------
	public int		GetPageNum()
	{
		return m_PageNum;
	}

	//---------------------------------
	// 指定ページの情報を取得
	//---------------------------------
	public PlayerCollectionPageInfo	GetPage(int page)
	{
		// A page at or beyond the count yields null.
		if(page < m_PageNum)
		{
			return m_PageInfoAry[page];
		}
		return null;
	}
	
	/// <summary>
	/// Page indices recorded by the last successful update, kept until ClearCompletePage.
	/// </summary>
	public int[] GetCompletePage()
	{
		return m_CompletePage.ToArray();
	}
	
	//---------------------------------
	// 達成ページの情報をクリア
	//---------------------------------
	public void ClearCompletePage()
	{
		m_CompletePage.Clear();
	}
	
	//---------------------------------
	// サーバーから取得した情報を登録
	//---------------------------------
	public void UpdateFrom(RocCollectionCardlist rocCollectionCardList)
	{
		// Appends without checking for duplicates. Arrival order becomes page order in
		// UpdateCollectionInfo.
		m_RocList.Add(rocCollectionCardList);
	}
}
