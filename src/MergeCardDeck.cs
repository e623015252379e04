/*
 * Tracks the material cards for a merge (level-up) or a ReDeath around one chosen base card, and
 * estimates the results. SetMergeCard wraps CardInfo into MergeCardInfo, and the base is then
 * picked by UID or by FocusCardIndex. Selections are held as a UID list (SetSelect), and
 * UpdateSelectList copies that list into each card's IsDelete flag. MergeEstimate and
 * ReDeathEstimate read those flags and fill the totals that the getters return. EmPowerExec raises
 * the base's stats within cocktail limits. After SetMergeCard, m_Card and m_CardOrigin are the
 * same array. Card can later point m_Card elsewhere, so code that must reach the origin matches
 * cards by UniqueCardID.
 */
using System.Collections.Generic;
using ZALDENEX.Net;

public class MergeCardDeck
{
	private const int CARD_SELECT_LIMIT = 50;
	private const int CARD_SELECT_LIMIT_TUTORIAL = 3;
	private const int INVALID_DATA = -1;

	// 合成対象 カード情報
	protected MergeCardInfo[] m_Card;
	// 各シーン毎レベルアップ処理時のリストのスイッチ操作がいるので.
	protected MergeCardInfo[] m_CardOrigin;
	// 合成ｶｰﾄﾞ
	protected MergeCardInfo m_MergeBase;
	// mergeBaseが入っている配列のindex
	protected int m_MergeBaseIdx;
    // 配列の要素数
    protected int m_CardMax;
    // 表示に使うカードindex
    protected int m_FocusCardIndex;
	// 合成コスト
	private int m_TotalCost;
	// レベルアップ後のレベル
	private int m_TotalLevel;
	// 加算経験値
	private int m_TotalExp;
	// 転生可能ポインﾄ
	private int m_TotalPoint;

	[UnityEngine.SerializeField] 
	private List<int> m_SelectList = new List<int>();

	/// <summary>
	/// -1 means no limit. InitSelectList(false) replaces it with a tutorial or normal limit.
	/// </summary>
	[UnityEngine.SerializeField] 
	private int m_SelectListLimit = -1;

	/// <summary>
	/// Selected cards as of the last full MergeEstimate, in array order. They let an unchanged
	/// selection skip the recalculation.
	/// </summary>
	private List<MergeCardInfo> selectedCardDelay = new List<MergeCardInfo>();

	public MergeCardDeck()
	{
	}

	/// <summary>
	/// 合成対象カード
	/// </summary>
	public MergeCardInfo[] Card
	{
		get { return m_Card; }
		set { m_Card = value; }
	}

	/// <summary>
	/// 合成ｶｰﾄﾞ
	/// </summary>
	public MergeCardInfo MergeBase
	{
		get { return m_MergeBase; }
		set { m_MergeBase = value; }
	}

	/// <summary>
	/// 参照カードの数を返す
	/// </summary>
	public int CardMax
	{
		get { return m_CardMax; }
		set { m_CardMax = value; }
	}

	public bool IsMergeFirstEquip { get; set; }

	public bool IsReDeathFirstEquip { get; set; }

    /// <summary>
    /// 中央表示に使うカードindex
    /// </summary>
    public int FocusCardIndex
    {
        // Example: with CardMax 5, a value of 9 becomes 4 and a negative value becomes 0.
        get { return m_FocusCardIndex; }
        // Upper bound is the last valid array index (0 when there are no cards).
        set { m_FocusCardIndex = UnityEngine.Mathf.Clamp(value, 0, UnityEngine.Mathf.Max(0, m_CardMax - 1)); }
    }

    // ================================================================
    // SekectLimit情報取得
    // ================================================================
	public int[] GetSelectList()
	{
		return m_SelectList.ToArray();
	}

	public int GetSelectListLength()
	{
		return m_SelectList.Count;
	}
 
	/// <summary>
	/// set merge cards . 
	/// </summary>
	/// <param name="cardAry"></param>
	public void Init( CardInfo[] cardAry )
	{
		IsMergeFirstEquip = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardMergeWithEquip);
		IsReDeathFirstEquip = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardReDeathWithEquip);

		SetMergeCard(cardAry);
	}

	/// <summary>
	/// 合成can対象カードデータのセット
	/// </summary>
	/// <param name="cardAry"></param>
	public void SetMergeCard(CardInfo[] cardAry)
	{
		// The UID is read before m_Card is rebuilt, because the new wrapper objects replace the
		// one m_MergeBase points to.
		int mergeBaseID = -1;
		if(m_MergeBase != null)
			mergeBaseID = m_MergeBase.Card.UniqueCardID;

		// merge対象のカードリストを作成
		m_Card = new MergeCardInfo[cardAry.Length];
		for (int i = 0; i < cardAry.Length; ++i)
		{
			m_Card[i] = new MergeCardInfo(cardAry[i]);
		}
        m_CardMax = m_Card.Length;
		m_CardOrigin = m_Card;
		if (mergeBaseID != -1)
		{
			// Points m_MergeBase at the new wrapper with the same UID. If no card has that UID,
			// the old object is kept.
			SetMergeBaseByUID( mergeBaseID );
		}
	}

	/// <summary>
	/// merge時の額と経験値,レベルアップ計算
	/// </summary>
	public void MergeEstimate()
	{
		// 選ばれたカードを格納.
		List<MergeCardInfo> sColorLimitCardList = new List<MergeCardInfo>();
		// 重複チェック用 カードが選ばれる度に
		int matchCount = 0;
		for (int i = 0; i < m_Card.Length; ++i)
		{
			if (m_Card[i].IsDelete)
			{
				sColorLimitCardList.Add(m_Card[i]);
				// Compares by reference, position by position, against the cached selection.
				// matchCount only reaches the list count when every selected wrapper is the same
				// object in the same order.
				if( selectedCardDelay.Count >= sColorLimitCardList.Count )
				{
					if( sColorLimitCardList[ sColorLimitCardList.Count-1 ] == selectedCardDelay[ sColorLimitCardList.Count-1 ] )
					{
						matchCount++;
					}
				}
			}
		}
	
        if ( sColorLimitCardList.Count <= 0)
		{
			m_TotalCost = 0;
            // With nothing selected, the totals fall back to the base card's own level and exp,
            // and the cache is cleared.
            m_TotalLevel = m_MergeBase.Level;
            m_TotalExp = m_MergeBase.Card.Exp;
			selectedCardDelay = new List<MergeCardInfo>();
			return;
		}
		// カードが同じなら何もしない
		if( matchCount == sColorLimitCardList.Count 
			&& selectedCardDelay.Count == sColorLimitCardList.Count )
		{
			// The same selection as last time keeps the totals already computed.
			return;
		}
		// 無ければ初期化
		m_TotalCost = 0;
		m_TotalLevel = m_MergeBase.Level;
		m_TotalExp = m_MergeBase.Card.Exp;
		// The cache is copied before sorting so that it keeps array order, which is the order the
		// next call compares against.
		selectedCardDelay = new List<MergeCardInfo>( sColorLimitCardList );

		// 経験値の入るカードは降順に
		sColorLimitCardList.Sort(delegate(MergeCardInfo x, MergeCardInfo y)
		{
			int xGetExp = MergeCardInfo.GetExp(m_MergeBase, x);
			int yGetExp = MergeCardInfo.GetExp(m_MergeBase, y);
			
			if (xGetExp == yGetExp)
			{
				return 0;
			}
			
			// Returning -1 when x gives more exp sorts the list in descending order of exp gained.
			return xGetExp > yGetExp ? -1 : 1;
		});

		// Cost uses the running level, so order matters. Example: base level 10 with materials of
		// level 3 then 1, where the first raises the level to 12, costs (10+3)*5 + (12+1)*5 = 130.
		for (int i = 0; i < sColorLimitCardList.Count; ++i)
		{
			// 材料カードﾚﾍﾞﾙ 
			int mateLevel = sColorLimitCardList[i].Level;
			// merge 合計額
			this.m_TotalCost += (m_TotalLevel + mateLevel) * 5;
			// 各経験値 レアリティの分経験値UP
			m_TotalExp += MergeCardInfo.GetExp(m_MergeBase, sColorLimitCardList[i]);

			// 合成base最大ﾚﾍﾞﾙ超えてないかﾁｪｯｸ
			ZALDENEX.Net.Tm_card_levelup_list levelData = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(m_MergeBase.LevelMax);
			// If the exp reaches the total needed for LevelMax, the level is capped there with no
			// further search.
			if (levelData.total_exp <= m_TotalExp)
			{
				m_TotalLevel = m_MergeBase.LevelMax;	
			}
			else
			{
				// LevelMaxに到達していないので現在のMergeCardのLvから念のため元々のLvもしくは最大Lvも含めた最終Lvまでセットする
				for( int checkLv = m_TotalLevel; checkLv <= m_MergeBase.LevelMax + 1; checkLv++ )
				{
					// Trace: the level is 10, the total_exp for level 11 is 500 and for level 12
					// is 700, and m_TotalExp is 600. checkLv 11 leaves the level at 10 and
					// continues. checkLv 12 sets 11 and breaks because 700 > 600. The first pass
					// sets the level one below the start, and the next pass raises it back when
					// that level's total_exp is not above m_TotalExp.
					Tm_card_levelup_list nextLevelData 
						= ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(checkLv);

					// 最大でセットすると最大+1Lv且つ総経験値が上回ってしまい不都合なのでここで調整
					m_TotalLevel = checkLv - 1;

					if( nextLevelData.total_exp > m_TotalExp )
					{
						break;
					}
				}
			}
		}
	}

	public int GetTotalCost()
	{
		return m_TotalCost;
	}

    /// <summary>
    /// return total up level.
    /// </summary>
    /// <returns></returns>
    public int GetTotalLevel()
    {
        return m_TotalLevel;
    }

    /// <summary>
    /// return total up % level．
    /// </summary>
    /// <returns></returns>
    public int GetTotalExpRatio()
    {
        // Returns the integer percent of progress into the next level, and 0 at level 0 or
        // LevelMax. Example: total_exp 500 at the current level, exp 200 for the next, and
        // m_TotalExp 600 give 100*100/200 = 50.
        if (m_TotalLevel != 0 && m_TotalLevel != m_MergeBase.LevelMax)
        {
            int diffExp = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(m_TotalLevel + 1).exp;
            //いま何％か
            int expRatio = m_TotalExp - ZALDENEXApp.SharedInstance.ParamManager.GetTmCardLevelupList(m_TotalLevel).total_exp;

            return (expRatio * 100) / diffExp;

        }
        return 0;
    }

    /// <summary>
    /// 返却零の取得 合成カード両方に対応.
    /// </summary>
    /// <returns></returns>
    public int GetTtlSellMoney()
    {
        int ret = 0;
        // Only the first CardMax entries are counted. A card is selected when the first m_Card
        // entry with its UID has IsDelete set.
        for (int ii = 0; ii < CardMax; ii++)
        {
            //! 選択中のカードの時
            if (isSelectedCardUID(Card[ii].UniqueCardID))
            {
                ret += Card[ii].SellRankMoney;
            }
        }
        return ret;
    }

	/// <summary>
    /// 転生処理の際の額と生まれ変わり可能ポイントおよび転生可能状態の計算
	/// </summary>
	public void ReDeathEstimate()
    {
		// 選ばれたカードを格納.
        List<MergeCardInfo> tSelectedCard = new List<MergeCardInfo>();
		for (int ii = 0; ii < m_Card.Length; ++ii)
		{
			if (m_Card[ii].IsDelete)
			{
                tSelectedCard.Add(m_Card[ii]);
			}
		}
	
        if( tSelectedCard.Count <= 0)
        {
			m_TotalCost = 0;
			m_TotalPoint = 0;
			return;
		}

        int cost = 0;
        int point = m_MergeBase.Card.ReincarnatePoint;

        // Materials are taken in array order with no sorting. The check runs before adding, so the
        // card whose money crosses GetReDeathRestMoney is still counted, and later cards are
        // skipped.
        for (int ii = 0; ii < tSelectedCard.Count; ii++)
        {
            // 転生可能、中断.　//金額も転生可能計.
            if (m_MergeBase.GetReDeathRestMoney() <= cost)
            {
                break;
            }
            
            cost += m_MergeBase.GetReDeathMoney(tSelectedCard[ii]);
            point += m_MergeBase.GetReDeathPoint(tSelectedCard[ii]);
        }

        // 転生合計額.
        m_TotalCost = UnityEngine.Mathf.Clamp(cost, 0, m_MergeBase.ReDeathMaxMoney);
        // Point starts at the base's own ReincarnatePoint. After clamping, it can never exceed
        // MaxReincarnatePoint.
        m_TotalPoint = UnityEngine.Mathf.Clamp(point, 0, m_MergeBase.MaxReincarnatePoint);
	}

	/// <summary>
	/// 転生可能か
	/// </summary>
	/// <returns></returns>
	public bool IsReDeath()
	{
		// Because ReDeathEstimate clamps m_TotalPoint, this is true only when the point equals the
		// maximum. It reflects the last estimate only.
		return m_TotalPoint >= m_MergeBase.MaxReincarnatePoint;
	}

	/// <summary>
	/// 転生計ポインﾄ取得
	/// </summary>
	/// <returns></returns>
	public int GetTotalReDeathPoint()
	{
		return m_TotalPoint;
	}

	/// <summary>
	/// 転生計ポインﾄ割合取得
	/// </summary>
	/// <returns></returns>
	public float GetTotalReDeathPointRatio()
	{
		return (float)m_TotalPoint / (float)MergeBase.MaxReincarnatePoint;
	}

    public void SetDelete(int cardIdx, bool bDelete)
    {
        if (m_Card.Length == 0)
        {
            return;
        }

		// cardIdx indexes m_Card, and the flag is written to the origin entry with the same UID.
		// If the two arrays are the same, both writes reach one object. If no origin entry
		// matches, neither flag changes.
		for( int i = 0; i < m_CardOrigin.Length; i++ )
		{
			if( m_CardOrigin[i].UniqueCardID == m_Card[ cardIdx ].UniqueCardID )
			{
				m_Card[cardIdx].IsDelete = bDelete;
				m_CardOrigin[i].IsDelete = bDelete;
				break;
			}
		}
    }

    public void ResetDelete()
    {
        for (int idx = 0; idx < m_Card.Length; ++idx)
        {
            m_Card[idx].IsDelete = false;
        }
		
		for( int i = 0; i < m_CardOrigin.Length; i++ )
		{
			m_CardOrigin[i].IsDelete = false;
		}
    }

    /// <summary>
    /// カードが選ばれているのかチェック.
    /// </summary>
    /// <param name="UID"></param>
    /// <returns></returns>
    public bool isSelectedCardUID(int UID)
    {
        if (m_Card == null)
        {
            return false;
        }

        // Returns the flag of the first entry with this UID. An unknown UID counts as not
        // selected.
        for (int ii = 0; ii < m_Card.Length; ii++)
        {
            if ( UID == m_Card[ii].UniqueCardID)
            {
                return m_Card[ii].IsDelete;
            }
        }
        return false;
    }

	public void SetMergeBaseBySelectCard()
	{
		if (m_Card.Length == 0)
		{
			return;
		}

		// The base comes from m_CardOrigin, and m_MergeBaseIdx records its origin index, not its
		// position in m_Card.
		for (int i = 0; i < m_CardOrigin.Length; i++)
		{
			if (m_Card[m_FocusCardIndex].UniqueCardID == m_CardOrigin[i].UniqueCardID)
			{
				m_MergeBase = m_CardOrigin[i];
				this.m_MergeBaseIdx = i;
				break;
			}
		}	
	}

    public void SetMergeBaseByUID(int UID)
    {
        if (m_Card.Length == 0)
        {
            return;
        }

        for (int i = 0; i < m_CardOrigin.Length; i++)
        {
            if ( UID == m_CardOrigin[i].UniqueCardID )
            {
                m_MergeBase = m_CardOrigin[i];
                this.m_MergeBaseIdx = i;
                break;
            }
        }
    }

    public int searchCardIdxByUniqueID(int Uid)
    {
		// Returns a position in m_Card, or -1 when no card has that UID.
		for (int i = 0; i < m_Card.Length; ++i)
		{
            if (m_Card[i].Card.UniqueCardID == Uid)
			{
                return i;
			}
		}

        return INVALID_DATA;
    }



	/// <summary>
	/// レアかどうか
	/// </summary>
	/// <returns></returns>
	public bool IsRareCard()
	{
		bool flag = false;
		// True if any selected card in the first CardMax entries has a rank of Silver or higher.
		for (int ii = 0; ii < CardMax; ii++)
		{
			if (m_Card[ii].IsDelete)
			{
				flag |= (m_Card[ii].Rank >= CardDefine.ECalcRank.Silver);
			}
		}
		return flag;
	}

    //! 装備してるカードかどうか
    public bool IsEquipCard()
    {
        bool flag = false;
        for (int ii = 0; ii < CardMax; ii++)
        {
            if (m_Card[ii].IsDelete)
            {
                flag |= (m_Card[ii].Card.IsEquipped);
            }
        }
        return flag;
    }

	/// <summary>
	/// 計算して上昇値を返す
	/// </summary>
	private int GetEmPower(int riseVal, int maxParam, int nowExtParam)
	{
		// Returns the smaller of the requested rise and the room left under the limit. Example: a
		// rise of 30, a limit of 100 and a current value of 85 give 15.
		int ret = maxParam;
		ret -= nowExtParam;

		return UnityEngine.Mathf.Min(riseVal, ret); //! 最小値に制限

	}

	/// <summary>
	/// カクテルによるパラメータ入力を充当
	/// </summary>
	private int EmPowerEstimate(int emPower, CocktailDefine.EStatus status)
	{
		int extMax = 0;
		int retVal = 0;
		extMax = CardCocktailLimit.GetLimit(m_MergeBase.Card, status);

		// A status outside these six yields 0, so EmPowerExec changes nothing for it.
		switch (status)
		{
			case CocktailDefine.EStatus.eHP: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtHP); break;
			case CocktailDefine.EStatus.eMP: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtMP); break;
			case CocktailDefine.EStatus.eAtk: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtAtk); break;
			case CocktailDefine.EStatus.eDef: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtDef); break;
			case CocktailDefine.EStatus.eSpd: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtSpd); break;
			case CocktailDefine.EStatus.eInt: retVal = GetEmPower(emPower, extMax, m_MergeBase.ExtInt); break;
		}
		return retVal;
	}

    // 影響値を引数の値にセット
	public int EmPowerExec(int emPower, CocktailDefine.EStatus status)
	{
		int ret = EmPowerEstimate(emPower, status);

		switch (status)
		{
			case CocktailDefine.EStatus.eHP: m_MergeBase.HP += ret; m_MergeBase.ExtHP += ret; break;
			case CocktailDefine.EStatus.eMP: m_MergeBase.MP += ret; m_MergeBase.ExtMP += ret; break;
			case CocktailDefine.EStatus.eAtk: m_MergeBase.Atk += ret; m_MergeBase.ExtAtk += ret; break;
			case CocktailDefine.EStatus.eDef: m_MergeBase.Def += ret; m_MergeBase.ExtDef += ret; break;
			case CocktailDefine.EStatus.eSpd: m_MergeBase.Spd += ret; m_MergeBase.ExtSpd += ret; break;
			case CocktailDefine.EStatus.eInt: m_MergeBase.Int += ret; m_MergeBase.ExtInt += ret; break;
		}

		// Stores the base back at m_MergeBaseIdx, the origin index, and returns the amount
		// actually applied, which can be less than requested.
		m_Card[m_MergeBaseIdx] = m_MergeBase;

		return ret;
	}

    /// <summary>
    /// selectListを初期化する．
    /// </summary>
    public void InitSelectList(bool isSell)
	{
		// selectListの最大数を設定
		if (isSell == false)
		{
			// The limit is 3 while the tutorial is running, otherwise 50. When isSell is true the
			// previous limit stays, which starts at -1 (no limit).
			bool isTutorial = !GameMng.Inst.TutorialMng.IsEnd;
			m_SelectListLimit = UnityEngine.Mathf.Max(0, isTutorial ? CARD_SELECT_LIMIT_TUTORIAL : CARD_SELECT_LIMIT);
		}

		ClearSelectList();
    }

	/// <summary>
	/// selectListをclearする
	/// </summary>
	public void ClearSelectList()
	{
		m_SelectList.Clear();
	}

    private bool CheckSelect(int UID)
    {
        // List.IndexOf returns -1 when the UID is absent, which equals INVALID_DATA.
        int idxSelect = m_SelectList.IndexOf(UID);
        if (idxSelect != INVALID_DATA)
		{	// 選択済み
			return true;
		}

        return false;
    }

    /// <summary>
    /// カードが選択された時、選択を解除したい時にセット
    /// </summary>
    /// <param name="val"></param>
    public void SetSelect(int val)
	{
		// This toggles: a selected UID is removed. When the list is full, the new UID replaces the
		// last entry. Example: with limit 3 and [a, b, c], selecting d gives [a, b, d].
		int idx = m_SelectList.IndexOf(val);

		if (idx != -1)
		{
			m_SelectList.Remove(val);
		}
		else if (m_SelectListLimit == -1)
		{
			m_SelectList.Add(val);
		}
		else if (m_SelectList.Count < m_SelectListLimit)
		{
			m_SelectList.Add(val);
		}
		else if (m_SelectListLimit == 0)
		{
			return;
		}
		else
		{
			m_SelectList[m_SelectListLimit-1] = val;
		}
	}

	public void UpdateSelectList()
	{
		// The UID list is the source of truth: every flag is cleared and then set again from it.
		// Call this after SetSelect and before either estimate, because the estimates read only
		// IsDelete.
		ResetDelete();
		for (int i = 0; i < CardMax; ++i)
		{
			if (CheckSelect(Card[i].UniqueCardID))
			{
				SetDelete(i, true);
			}
		}
	}
}
