/*
 * Holds the data behind an equipment list: the player's equips, filtered and sorted into a display
 * array, plus an ordered selection capped by a maximum count. UpdateEquipInfo refetches the
 * equips, clears selection and focus, and rebuilds the display array through Filter, which also
 * applies the current sort. It can then replay the previous selection. SetSelectedEquip accepts
 * only equips present in the display array; it toggles or adds them and evicts the previous newest
 * pick when over the cap. The comparators order by template ID, level or registration date with
 * fixed tie-breaks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


/// <summary>
/// 装備武器リスト用: Model.
/// </summary>
public class UIEquipListModel : MonoBehaviour
{
    #region Param

    /// <summary>
    /// ソートタイプ.
    /// </summary>
    private EquipDefine.ESortType       m_SortType;

    /// <summary>
    /// 指定されているカードID.
    /// </summary>
    private CardInfo                    m_CardBase;

    /// <summary>
    /// 結果装備リスト.
    /// </summary>
    private EquipInfo[]                 m_EquipResult; 

    private EquipInfo[]                 m_EquipItems;

    /// <summary>
    /// 選択装備.
    /// </summary>
    private List<EquipInfo>             m_SelectedEquips = new List<EquipInfo>();

    /// <summary>
    /// 最大選択数.
    /// </summary>
    private int                         m_MaxSelectedCount = 1;

    /// <summary>
    /// 新規フラグ状態保持用.
    /// </summary>
    private List<Int32>                 m_RetainNewIndex = new List<Int32>();

    /// <summary>
    /// フィルタータイプ.
    /// </summary>
    private EquipDefine.EFilterType     m_FilterType = EquipDefine.EFilterType.eAll;

    /// <summary>
    /// 選択モード.
    /// </summary>
    private EquipDefine.ESelectedMode   m_SeletedMode = EquipDefine.ESelectedMode.eMax;

    /// <summary>
    /// 最後にフォーカスした装備インデックス.
    /// </summary>
    private Int32                       m_LastIndex = Int32.MinValue;

    /// <summary>
    /// お気に入りを処理対象外をとするか.
    /// </summary>
    [SerializeField]
    private bool _isIgnoreFavorite;

    #endregion
    
    #region accessor

    private bool isSingleSelect { get { return this.m_SeletedMode == EquipDefine.ESelectedMode.eSingle; } }

    #endregion

    #region Method

	
    /// <summary>
	/// 開く.
	/// </summary>
    /// <param name="cardIndexID"></param>
	public void	Init(EquipDefine.ESelectedMode mode, Int32 cardIndexID = -1, Int32 maxSelectedCount = 1)
	{
        // Kept only so GetSelectBaseCard can hand it to the view. The list is not limited by it.
        this.m_CardBase = GameMng.Inst.PlayerInfo.Card.GetCardByID(cardIndexID);
        this.m_SeletedMode = mode;
        if(this.isSingleSelect)
        {
            this.m_MaxSelectedCount = 1;
        }
        else
        {
            // For example, -1 becomes Int32.MaxValue (no cap) and 3 stays 3. Single mode ignores
            // the argument and uses 1.
            this.m_MaxSelectedCount = maxSelectedCount >= 0 ? maxSelectedCount : Int32.MaxValue;
        }

        // Init always starts with an empty selection.
        this.UpdateEquipInfo(false);
	}

    /// <summary>
    /// 情報更新.
    /// </summary>
    /// <param name="isKeepSelect"></param>
    public void UpdateEquipInfo(bool isKeepSelect)
    {
        // The selection is copied before Clear below, because the replay needs the old entries.
        EquipInfo[] beforeSelect = isKeepSelect ? this.m_SelectedEquips.ToArray() : null;

        this.m_EquipItems = GameMng.Inst.PlayerInfo.Equip.EquipItems;
        this.m_LastIndex = int.MinValue;
        this.m_SelectedEquips.Clear();

        // Filter also sorts with the stored m_SortType, so a chosen order survives refreshes and
        // filter changes.
        this.m_EquipResult = this.Filter( this.m_EquipItems, (Int32)this.m_FilterType );

        if(!isKeepSelect)
        {
            return;
        }

        // A replay goes through SetSelectedEquip, so previously selected equips that the new
        // filter excludes are dropped.
        this.ForceSelectedEquips(beforeSelect);
    }

    /// <summary>
    /// フィルター更新.
    /// </summary>
    /// <param name="filterType"></param>
    public void UpdateFilter(bool isKeepSelect, EquipDefine.EFilterType filterType)
    {
        this.m_FilterType = filterType;
        this.UpdateEquipInfo(isKeepSelect);
    }

    /// <summary>
    /// ソート更新.
    /// </summary>
    /// <param name="sortType"></param>
    public void UpdateSort(EquipDefine.ESortType sortType)
    {
        this.m_SortType = sortType;
        // Sorts the existing display array without refetching. Selection and focus are untouched.
        this.m_EquipResult = this.Sort(this.GetDisplayEquips(), (Int32)this.m_SortType);
    }

    /// <summary>
    /// フォーカス該当装備を返却する.
    /// </summary>
    /// <param name="isClone"></param>
    /// <returns></returns>
    public EquipInfo GetLastFocusEquip(bool isClone = true)
    {
        // Looked up by index in the player's equip data rather than in the display array, so it
        // still resolves after the item is filtered out. The default clone keeps callers from
        // mutating stored data.
        EquipInfo lastinfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(m_LastIndex);
        if (null == lastinfo)
        {
            return null;
        }

        return isClone ? lastinfo.Clone() : lastinfo;
    }

    /// <summary>
    /// 強制的に装備選択を登録する.
    /// </summary>
    /// <param name="equips"></param>
    private void ForceSelectedEquips(EquipInfo[] equips)
    {
        // The selection was just cleared, so each replayed decision adds its entry rather than
        // toggling it off.
        for (int i = 0; i < equips.Length; ++i)
        {
            this.SetSelectedEquip(equips[i].EquipIndex, true);
        }

        // 選択がない場合はフィルターの結果先頭要素を強制的に登録.
        if (this.m_SelectedEquips.Count > 0)
        {
            return;
        }

        // With an empty display array nothing is selected and the focus stays at int.MinValue.
        if (this.m_EquipResult.Length <= 0)
        {
            return;
        }

        this.SetSelectedEquip(this.m_EquipResult[0].EquipIndex, true);
    }

    /// <summary>
    /// 装備選択を登録する.
    /// </summary>
    /// <param name="equipIndex"></param>
    /// <param name="isDecision"></param>
    public void SetSelectedEquip(int equipIndex, bool isDecision = true)
    {
        // Linear search of the display array by EquipIndex. A miss returns before focus, read
        // state or selection change.
        EquipInfo info = null;
        // リストのインデックス.
        foreach( EquipInfo m_ItemInfo in this.m_EquipResult )
        {
            if (m_ItemInfo.EquipIndex != equipIndex)
            {
                continue;
            }
            info = m_ItemInfo;
            break;
        }

        if(null == info)
        {
            return;
        }
        if (this.isSingleSelect)
        {
            // In single mode even a focus-only event selects the item.
            isDecision = true;
        }

        // Captured before this call changes the list, so it names the previous newest pick, which
        // is the one to evict.
        int lastEquipIndex = -1;
        if (m_SelectedEquips.Count > 0)
        {
            lastEquipIndex = m_SelectedEquips[m_SelectedEquips.Count - 1].EquipIndex;
        }

        int selectNo = this.m_SelectedEquips.FindIndex( (equip) => equip.EquipIndex == equipIndex );

        // In multi mode a decision toggles the item. In single mode choosing the already selected
        // item keeps it.
        if (isDecision)
        {
            if (selectNo != -1)
            {
                if (!this.isSingleSelect)
                {
                    this.m_SelectedEquips.RemoveAt(selectNo);
                }
            }
            else
            {
                this.m_SelectedEquips.Add(info);
            }
        }

        // Runs even for focus-only events, so merely highlighting an equip marks it read.
        this.SetRetainNewIndex(info);

        // Example with a cap of 2: [A,B] plus C gives [A,B,C], and B (the previous last) is
        // removed, leaving [A,C]. In single mode [A] plus B leaves [B].
        if (this.m_SelectedEquips.Count > this.m_MaxSelectedCount)
        {
            Int32 removeAt = this.m_SelectedEquips.FindIndex((equip) => equip.EquipIndex == lastEquipIndex);
            this.m_SelectedEquips.RemoveAt(removeAt);
        }

        // Focus follows every accepted call, decision or not.
        this.m_LastIndex = equipIndex;
    }

    /// <summary>
    /// [単体選択モード用]選択装備を返却する.
    /// </summary>
    /// <returns></returns>
    public EquipInfo GetSelectedEquipBase()
    {
        if (this.m_SelectedEquips.Count > 0)
        {
            // Returns the player's stored equip for the first selected index, not the entry held
            // in the list.
            return GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(this.m_SelectedEquips[0].EquipIndex);
        }
        return null;
    }

    /// <summary>
    /// [複数選択モード用]選択装備を返却する.
    /// </summary>
    /// <returns></returns>
    public List<EquipInfo> GetSelectedEquips()
    {
        // Returns the live list, so callers see later changes. GetSelectedArray returns a copy
        // instead.
        return this.m_SelectedEquips;
    }

    /// <summary>
    /// [複数選択モード用]選択装備一覧(配列)を返却する.
    /// </summary>
    /// <returns></returns>
    public EquipInfo[] GetSelectedArray()
    {
        return this.m_SelectedEquips.ToArray();
    }

    /// <summary>
    /// 新規フラグ保持一覧.
    /// </summary>
    /// <returns></returns>
    public List<int> GetRetainNewIndex()
    { 
        return this.m_RetainNewIndex;
    }

    /// <summary>
    /// お気に入りの更新.
    /// </summary>
    public void UpdateFavorite_forSelected()
    { 
        // Applied to the focused index, which can differ from the selected equips in multi mode.
        GameMng.Inst.PlayerInfo.Equip.Favorite(m_LastIndex);
    }

    
    /// <summary>
    /// 情報表示専用のベースカード情報を返却する.
    /// </summary>
    /// <returns></returns>
    public CardInfo GetSelectBaseCard()
    {
        return this.m_CardBase;
    }

    /// <summary>
    /// 表示用の装備リストを返却する.
    /// </summary>
    /// <returns></returns>
    public EquipInfo[] GetDisplayEquips()
    {
        return this.m_EquipResult;
    }

    #endregion
	
    #region Unity methods

	void Start () {
	
	}
	
	void Update () {
	
	}

    #endregion

    #region UniTool

    /// <summary>
    /// 新規装備を既読済みにする.
    /// </summary>
    /// <param name="info"></param>
    private void SetRetainNewIndex(EquipInfo info)
    {
        GameMng.Inst.PlayerInfo.Equip.SetRead(info.EquipIndex);
        // Marks read both in the player's equip data and on this list entry, so the displayed item
        // updates without a refetch.
        info.SetRead();
    }

    
    /// <summary>
    /// フィルター.
    /// </summary>
    /// <param name="equips"></param>
    /// <param name="filterType"></param>
    /// <returns></returns>
    private EquipInfo[] Filter(EquipInfo[] equips, Int32 filterType)
    {
        List<EquipInfo> result = new List<EquipInfo>();

        EquipFilter filter = EquipFilter.Generate((EquipDefine.EFilterType)filterType);

        EquipInfo equipInfo = null;

        for (int i = 0; i < equips.Length; i++)
        {
            equipInfo = equips[i];
            if ( filter.IsMatch( equipInfo ) )
            {
                result.Add(equipInfo);
            }
        }

        // Applied after filter matching, so favourites are hidden regardless of filter type.
        if (this._isIgnoreFavorite)
        {
            result.RemoveAll((item) => item.IsFavorite);
        }

        // Sorting happens here as well as in UpdateSort, so a refresh keeps the chosen order.
        return this.Sort(result.ToArray(), (Int32)this.m_SortType);
    }

    private EquipInfo[] Sort(EquipInfo[] equips, Int32 sortType)
    {
        // Copied into a new list so the input array's order is never changed.
        List<EquipInfo> result = new List<EquipInfo>();

        for (Int32 i = 0; i < equips.Length; ++i)
        {
            result.Add(equips[i]);
        }

        switch ((EquipDefine.ESortType)sortType)
        {
            case EquipDefine.ESortType.eIdHi:
                result.Sort(CompareIDHigh);
                break;
            case EquipDefine.ESortType.eIdLow:
                result.Sort(CompareIDLow);
                break;
            case EquipDefine.ESortType.eLvHi:
                result.Sort(CompareLevelHigh);
                break;
            case EquipDefine.ESortType.eLvLow:
                result.Sort(CompareLevelLow);
                break;
            case EquipDefine.ESortType.eNew:
                result.Sort(CompareNew);
                break;
            case EquipDefine.ESortType.eOld:
                result.Sort(CompareOld);
                break;
            // An unlisted sort type returns the input order unchanged.
            default:
                // 何もしない.
                break;
        }

        return result.ToArray();
    }
    
    #region ソート

    // ID(高い順)（同じなら、習得順（レベル→日付）で絞る）.
    private static int CompareIDHigh(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        // Negating CompareTo gives descending order. For example, template IDs 10 and 20 place 20
        // first.
        int result = (-a.EquipTemplateID.CompareTo(b.EquipTemplateID));
        if (result == 0)
        {
            result = (-a.Level.CompareTo(b.Level));
            if (result == 0)
            {
                result = (-a.RegisterDate.CompareTo(b.RegisterDate));
            }
        }
        return result;
    }

    // ID(低い順)（同じなら、習得順（レベル→日付）で絞る）.
    private static int CompareIDLow(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        int result = a.EquipTemplateID.CompareTo(b.EquipTemplateID);
        if (result == 0)
        {
            // Tie-breaks stay descending even in the ascending-ID order: same ID with levels 5 and
            // 3 puts level 5 first in both ID sorts.
            result = (-a.Level.CompareTo(b.Level));
            if (result == 0)
            {
                result = (-a.RegisterDate.CompareTo(b.RegisterDate));
            }
        }
        return result;
    }

    // レベル(高い順)（同じなら、ID（→日付）で絞る）.
    private static int CompareLevelHigh(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        int result = (-a.Level.CompareTo(b.Level));
        if (result == 0)
        {
            result = (-a.EquipTemplateID.CompareTo(b.EquipTemplateID));
            if (result == 0)
            {
                result = (-a.RegisterDate.CompareTo(b.RegisterDate));
            }
        }
        return result;
    }

    // レベル(低い順)（同じなら、ID（→日付）で絞る）.
    private static int CompareLevelLow(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        // Level is ascending here, but the template ID and date tie-breaks remain descending.
        int result = (a.Level.CompareTo(b.Level));
        if (result == 0)
        {
            result = (-a.EquipTemplateID.CompareTo(b.EquipTemplateID));
            if (result == 0)
            {
                result = (-a.RegisterDate.CompareTo(b.RegisterDate));
            }
        }
        return result;
    }

    // 取得日時(新しい順)（同じ日付が入る余地はない）.
    private static int CompareNew(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        int result = (-a.RegisterDate.CompareTo(b.RegisterDate));
        if (result == 0)
        {
            result = (-a.EquipTemplateID.CompareTo(b.EquipTemplateID));
            if (result == 0)
            {
                result = (-a.Level.CompareTo(b.Level));
            }
        }
        return result;
    }

    // 取得日時(古い順)（同じ日付が入る余地はない）.
    private static int CompareOld(EquipInfo a, EquipInfo b)
    {
        if( a == null && b == null ) return 0;
        // Ascending by date. Ties fall back to template ID and then level, both descending.
        int result = a.RegisterDate.CompareTo(b.RegisterDate);
        if (result == 0)
        {
            result = (-a.EquipTemplateID.CompareTo(b.EquipTemplateID));
            if (result == 0)
            {
                result = (-a.Level.CompareTo(b.Level));
            }
        }
        return result;
    }
    #endregion

    #endregion

}
