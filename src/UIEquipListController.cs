/*
 * Sits between an equipment-list model and view. View events for selection, sort and filter go
 * into the model. The view is then refreshed from the model's display list, selection and focus,
 * and DidSelect reports the selection array, the focused equip (a clone) and a decision flag. All
 * list and selection state lives in the model, and the controller holds only settings and the
 * callback. Init must run first, because it initialises the model before handing the model's list
 * to the view.
 */
using UnityEngine;
using System;


/// <summary>
/// 装備武器リスト用: Controller.
/// </summary>
public class UIEquipListController : MonoBehaviour
{
    [SerializeField]
    private EquipDefine.ESelectedMode m_Mode;

    [SerializeField]
    private UIEquipListModel m_Model;
    [SerializeField]
    private UIEquipListView m_View;

    [SerializeField]
    private bool _IsSelectedOnFilter;

    /// <summary>
    /// False when no view is assigned. callbackFilter uses it to decide whether the view should
    /// move focus.
    /// </summary>
    public bool isControllCursor { get { return this.m_View != null ? this.m_View.isControllCursor : false; } }

    /// <summary>
    /// Receives the selected equips as a copied array, the focused equip, and whether the event
    /// counts as a decision.
    /// </summary>
    private System.Action<EquipInfo[], EquipInfo, bool> DidSelect;

    [SerializeField]
    private int                         m_maxSelectCount     = -1;        

    [SerializeField]
    private bool                        _IsDefaultSelect     = true;

    // 単独選択モード
    private bool isSingleSelect { get { return this.m_Mode == EquipDefine.ESelectedMode.eSingle; } }

    public void Init(int cardIndexID = -1, System.Action<EquipInfo[], EquipInfo> didSelect = null,
        System.Action<System.Action<PSP2CursorBase, bool>> didLinkUpdate_Right = null, System.Action<System.Action<PSP2CursorBase, bool>> didLinkUpdate_Left = null)
    {
        // Adapter for callers that do not need the decision flag. It is dropped, and a null
        // didSelect makes every notification a no-op.
        Init(cardIndexID, (selects, focus, isDecision) => { if (null != didSelect) { didSelect(selects, focus); } }, didLinkUpdate_Right, didLinkUpdate_Left);
    }

    public void Init(int cardIndexID, System.Action<EquipInfo[], EquipInfo, bool> didSelect,
        System.Action<System.Action<PSP2CursorBase, bool>> didLinkUpdate_Right = null, System.Action<System.Action<PSP2CursorBase, bool>> didLinkUpdate_Left = null)
    {
        this.DidSelect = didSelect;
        // The model is initialised first, because the view's list, base card and all later
        // callbacks read from it.
        this.m_Model.Init(this.m_Mode, cardIndexID, this.m_maxSelectCount);
        this.m_View.Init(this.m_Model.GetDisplayEquips(), (uint)(_IsDefaultSelect ? 0 : -1),
            this.m_Model.GetSelectBaseCard(), this.callbackSelectEquip, this.callbackSort, this.callbackFilter, didLinkUpdate_Right, didLinkUpdate_Left);
    }

    #region CallBack
    private void callbackSort(int sortType)
    {
        // Sorting reorders only the current filtered result. Selection and focus stay unchanged,
        // and the notification never counts as a decision.
        this.m_Model.UpdateSort((EquipDefine.ESortType)sortType);
        this.m_View.UpdatePanelList(this.m_Model.GetDisplayEquips());
        this.m_View.UpdateSelectedIcon(this.m_Model.GetSelectedEquips(), this.m_Model.GetLastFocusEquip(true), false);

        if (null != this.DidSelect)
        {
            this.DidSelect(this.m_Model.GetSelectedArray(), this.m_Model.GetLastFocusEquip(true), false);
        }
    }

    private void callbackFilter(int filterType)
    { 
        // The selection survives a filter change only in single-select mode. Multi-select lists
        // start empty, except that entries are re-picked by the model's forced-selection step when
        // kept.
        this.m_Model.UpdateFilter(this.isSingleSelect,(EquipDefine.EFilterType)filterType);
        this.m_View.UpdatePanelList(this.m_Model.GetDisplayEquips());
        this.m_View.UpdateSelectedIcon(this.m_Model.GetSelectedEquips(), this.m_Model.GetLastFocusEquip(true), !isControllCursor);

        if (null != this.DidSelect)
        {
            // Whether a filter change is reported as a decision is a serialized setting, not tied
            // to user input.
            this.DidSelect(this.m_Model.GetSelectedArray(), this.m_Model.GetLastFocusEquip(true), this._IsSelectedOnFilter);
        }
    }

    private void callbackSelectEquip(int equipIndex, bool isDecision)
    {
        // isDecision false only moves focus (and marks the item read) in multi mode. The model
        // treats every call as a decision in single mode.
        this.m_Model.SetSelectedEquip(equipIndex, isDecision);
        this.m_View.UpdateSelectedIcon(this.m_Model.GetSelectedEquips(), this.m_Model.GetLastFocusEquip(true), false);

        if (null != this.DidSelect)
        {
            this.DidSelect(this.m_Model.GetSelectedArray(), this.m_Model.GetLastFocusEquip(true), isDecision);
        }
    }

    #endregion

    #region 公開メソッド

    /// <summary>
    /// 情報更新.
    /// </summary>
    /// <param name="isKeepSelected"></param>
    public void UpdateEquipInfo(bool isKeepSelected = false)
    {
        this.m_Model.UpdateEquipInfo(isKeepSelected);
        this.m_View.UpdatePanelList(this.m_Model.GetDisplayEquips());
        // Unlike sort and select, a full refresh asks the view to move focus (third argument
        // true).
        this.m_View.UpdateSelectedIcon(this.m_Model.GetSelectedEquips(), this.m_Model.GetLastFocusEquip(true), true);

        if (null != this.DidSelect)
        {
            this.DidSelect(this.m_Model.GetSelectedArray(), this.m_Model.GetLastFocusEquip(true), false);
        }
    }

    /// <summary>
    /// お気に入りボタン押下時.
    /// </summary>
    public void OnFavorite()
    {
        // Toggles favourite on the focused equip, not on the selection. DidSelect is not raised.
        this.m_Model.UpdateFavorite_forSelected();
        this.m_View.UpdateSelectedIcon(this.m_Model.GetSelectedEquips(), this.m_Model.GetLastFocusEquip(true), false);
    }

    /// <summary>
    /// 決定されている装備をシングルで返却する.
    /// </summary>
    /// <returns></returns>
    public EquipInfo GetSelectedEquip()
    {
        return this.m_Model.GetSelectedEquipBase();
    }

    /// <summary>
    /// 決定されている装備を返却する.
    /// </summary>
    /// <returns></returns>
    public EquipInfo[] GetSelectedEquips()
    {
        return this.m_Model.GetSelectedArray();
    }

    /// <summary>
    /// カーソルリンク右クリア.
    /// </summary>
    public void UpdateCursorLink_Right()
    {
        this.m_View.UpdateCursorLink_Right();
    }

    /// <summary>
    /// カーソルリンク左クリア.
    /// </summary>
    public void UpdateCursorLink_Left()
    {
        this.m_View.UpdateCursorLink_Left();
    }

    #endregion

    #region UnityMethod

	void Start ()
    {
	    
	}
	
	void Update ()
    {
	
	}

    #endregion

}
