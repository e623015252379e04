/*
 * Shows the equipment list as a paged, horizontally centred list built from three reused panels.
 * Panel 0 shows the previous page, panel 1 the current page and panel 2 the next page. Init loads
 * the icon atlas, and the panels are created only when its callback runs. After each move
 * UpdatePageDisplay works out the new page from where the centring stopped. It repositions the
 * grid in a coroutine and jumps back to the middle panel. LateUpdateDisplay then refills all three
 * panels and reapplies the cached selection. It also reconnects the centring callback, so every
 * finished drag runs the cycle again. The selection is kept in m_SelectCache, so a refill does not
 * lose the selection marks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIEquipListView : MCView
{
	//--- Const/Readonly

	const string	NAME_PANEL_LIST			= "EquipPanel";
	/// <summary>
	/// Panels 0, 1 and 2 are indexed directly in UpdateDisplay, UpdateSelectedDisplay and
	/// UpdatePageDisplay, so this must stay at least 3.
	/// </summary>
	const int		THE_NUMBER_OF_PANELS_WHERE_LOAD_ICONS = 3;

	//--- Variable

	[SerializeField]
	private UIDraggablePanel m_ListBase = null;

	[SerializeField]
	private UIGrid m_Grid = null;

	[SerializeField]
	private UICenterOnChild m_CenterOnChild = null;

	[SerializeField]
	private UIEquipSortButton m_SortButton = null;

	[SerializeField]
	private UILabel _PageNum = null;

	[SerializeField]
	private UISprite _ArrowR = null;

	[SerializeField]
	private UISprite _TriggerR = null;

	[SerializeField]
	private UISprite _ArrowL = null;

	[SerializeField]
	private UISprite _TriggerL = null;

	[SerializeField]
	private bool _DisplaySelectIcon = false;
	/// <summary>
	/// Set only when the atlas has loaded.
	/// </summary>
	private Action<int, bool> _DidSelect = null;

	private CardInfo m_BaseCard = null;

	//--- PSP2
	[SerializeField]
	private int _ItemListLayer_PSP2 = 0;

	[SerializeField]
	private PSP2CursorBase _cursorSort = null;
	[SerializeField]
	private PSP2CursorBase _cursorFilter = null;

	/// <summary>
	/// Stored in Init and cleared in OnDestroy.
	/// </summary>
	private Action<Action<PSP2CursorBase, bool>> _DidCursorLink_Right = null;
	private Action<Action<PSP2CursorBase, bool>> _DidCursorLink_Left = null;

	//---
	private ItemIconAtlas m_Atlas = null;

	//---
	private EquipInfo[]		m_Equips		= null;
	/// <summary>
	/// Raises the first selection once, after the first full display, and is then cleared.
	/// </summary>
	private Action			m_DidFirstSelect= null;
	/// <summary>
	/// When true, RepositionClip waits one frame and refreshes the cursor before jumping;
	/// LateUpdateDisplay clears it.
	/// </summary>
	private bool			m_IsCursorUpdate= true;

	//--- Struct/Class

	private struct PageInfo
	{
		/// <summary>
		/// Zero-based page shown in the middle panel.
		/// </summary>
		public int Current;
		public int Max;

		/// <summary>
		/// One-based page number for the page label.
		/// </summary>
		public int DisplayCurrent { get { return Current + 1; } }

		/// <summary>
		/// False once Current has moved past the last page, for example after the list shrinks.
		/// </summary>
		public bool isEnableDisplay { get { return Current < Max; } }
	}

	PageInfo m_Page = new PageInfo();

	//---
	private struct SelectCache
	{
		/// <summary>
		/// Holds the list passed to it, not a copy, so changes the caller makes later show up on
		/// the next refill.
		/// </summary>
		public List<EquipInfo> selectEquips;
		public EquipInfo focus;

		public void Update(List<EquipInfo> _selects, EquipInfo _focus) { selectEquips = _selects; focus = _focus; }
	}

	/// <summary>
	/// Filled in order by AddItemPanel, so index 0 is the previous page, 1 the current page and 2
	/// the next page.
	/// </summary>
	List<UIEquipListPanel>	m_ListArray		= new List<UIEquipListPanel>();
	SelectCache				m_SelectCache	= new SelectCache();

	//---

	/// <summary>
	/// Init
	/// </summary>
	public void Init(EquipInfo[] equipList, Action<int, bool> didSelect, Action<int> didSrot = null, Action<int> didFilter = null)
	{
		// uint.MaxValue is never less than an array length, so no item is picked for the first
		// selection.
		Init(equipList, uint.MaxValue, null, didSelect, didSrot, didFilter);
	}

	public void Init(EquipInfo[] equipList, uint firstSelectIndex = 0, CardInfo baseCard = null, Action<int, bool> didSelect = null, Action<int> didSort = null, Action<int> didFilter = null)
	{
		Init(equipList, firstSelectIndex, baseCard, didSelect, didSort, didFilter, null, null);
	}

	public void Init(EquipInfo[] equipList, uint firstSelectIndex, CardInfo baseCard, Action<int, bool> didSelect, Action<int> didSort, Action<int> didFilter, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Right, Action<Action<PSP2CursorBase, bool>> didLinkUpdate_Left)
	{
		InitInternalButton(false);
		InitInternalLabel(false);
		InitInternalPSP2Cursor();
		InitInternalSprite();

		_DidCursorLink_Left = didLinkUpdate_Left;
		_DidCursorLink_Right = didLinkUpdate_Right;

		// An out-of-range index gives null, and the first-selection callback then reports -1.
		EquipInfo defaultInfo = equipList.Length > firstSelectIndex ? equipList[firstSelectIndex] : null;

		m_Equips				= equipList;
		// Starts with an empty selection, so the first refill shows no selection marks.
		m_SelectCache.Update(new List<EquipInfo>(), null);

		m_Page.Current			= 0;
		// Example: 31 items make 3 pages, and the page label reads "1/3".
		m_Page.Max				= GetPageNum(equipList.Length);
		SetPageText(m_Page.DisplayCurrent, m_Page.Max);

		m_Atlas					= new ItemIconAtlas();
		// Panels and the select callback are set up only after the atlas reports it has loaded.
		m_Atlas.Init(() => {
			_DidSelect = didSelect;
			m_BaseCard = baseCard;

			CreatePanel(equipList, defaultInfo, m_BaseCard, didSelect);
		});

		// The sort button is optional; without it the sort and filter callbacks are not stored
		// anywhere.
		if (m_SortButton != null)
		{
			m_SortButton.Init();
			m_SortButton.DidSort	= didSort;
			m_SortButton.DidFilter	= didFilter;
		}
	}

	//---

	private int GetPageNum(int iconNum)
	{
		// Example: 0 items give 1 page, 15 give 1, 16 give 2 and 30 give 2, so there is always at
		// least one page.
		int n = iconNum / UIEquipListPanel.DISPLAY_ICON_COUNT;
		int r = iconNum % UIEquipListPanel.DISPLAY_ICON_COUNT;
		if (n > 0 && r == 0) n = n;
		else                 n = n + 1;

		return n;
	}

	//---
	private void SetPageText(int page, int pageNum)
	{
		_PageNum.text = page.ToString() + "/" + pageNum.ToString();
	}

	//---

	public void UpdatePanelList(List<EquipInfo> selectEquips)
	{
		// Copies the list into an array and shows it as the new item list.
		UpdatePanelList(selectEquips.ToArray());
	}

	public void UpdatePanelList(EquipInfo[] equips)
	{
		// Forces a full garbage collection before the new list is shown.
		GC.Collect(2);

		//---
		m_Equips				= equips;
		// The current page is kept, and is only moved to the last page if it is now out of range.
		m_Page.Max			= GetPageNum(equips.Length);

		//--- 範囲外なら末尾にする
		if (!m_Page.isEnableDisplay)
		{
			m_Page.Current		= m_Page.Max - 1;
		}

		UpdatePageDisplay();
	}

	//---

	IEnumerator RepositionClip(int toPage = 0, Action didEnd = null)
	{
		// The grid is repositioned first, so the jump below works on the current panel positions.
		m_Grid.Reposition();

		// The one-frame wait also means didEnd runs in a later frame, not inside StartCoroutine.
		if (isCursorUpdate)
		{
			//---
			yield return 0;

			//---
			UpdateInternalPSP2Cursor();
		}

		//---
		UICenterOnChildExt.JumpPage(m_CenterOnChild, toPage, m_Grid, m_ListBase.panel);

		if (didEnd != null) didEnd();
	}

	//---

	private bool isCursorUpdate { get { return m_IsCursorUpdate; } set { m_IsCursorUpdate = value; } }

	//--- for PSP2

	public bool isControllCursor { get { return false; } }

	/// <summary>
	/// UpdateSelectedIcon
	/// </summary>
	/// <param name="selectEquips"></param>
	public void UpdateSelectedIcon(List<EquipInfo> selectEquips, EquipInfo focusEquip, bool forceFocus = false)
	{
		// The cache keeps the list and focus, so later page refills redraw the same selection.
		m_SelectCache.Update(selectEquips, focusEquip);
		int focus = UpdateSelectedDisplay(m_SelectCache.selectEquips, m_SelectCache.focus, forceFocus);

		if (!forceFocus) return;
		// When the focus is not on the middle panel, the cursor is put on the middle panel.
		if (focus == int.MinValue || focus != 1)
		{
			//---
			m_ListArray[1].SetCurrent();
		}
	}

	//---

	private void OnDestroy()
	{
		// Drops the panel references and callbacks so nothing holds them after this view is
		// destroyed.
		m_ListArray.Clear();
		_DidSelect			= null;
		_DidCursorLink_Left	= null;
		_DidCursorLink_Right= null;
	}

	private void	Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	//---

	private void SetDiplayDirection()
	{
		// With a single page both arrows are hidden.
		_ArrowR.enabled	= m_Page.Current != (m_Page.Max - 1);
		_ArrowL.enabled	= m_Page.Current > 0;
	}

	//---

	private void CreatePanel(EquipInfo[] equipList, EquipInfo firstEquipInfo = null, CardInfo selectedCard = null, Action<int, bool> didSelect = null)
	{
		//---
		var go = MCSceneAssets.Load("Equip/List/Equip_PagePanel") as GameObject;

		// Panels start empty; the forced UpdatePageDisplay below fills them with the real items.
		var equips = new EquipInfo[0];
		for (int i = 0; i < UIEquipListView.THE_NUMBER_OF_PANELS_WHERE_LOAD_ICONS; ++i)
		{
			AddItemPanel(go, equips, i, selectedCard, didSelect);
		}
		// Children are sorted by name, and the three-digit suffixes keep panels 000, 001 and 002
		// in order.
		m_Grid.sorted = true;
		// Forces the one-frame wait in RepositionClip, so m_DidFirstSelect below is assigned
		// before LateUpdateDisplay runs.
		isCursorUpdate = true;

		// Forces page 0 whatever direction the centring reports.
		UpdatePageDisplay(true, 0);

		//---
		m_DidFirstSelect = () => {
			int selectedIndex = firstEquipInfo != null ? firstEquipInfo.EquipIndex : -1;
			if (didSelect != null) didSelect(selectedIndex, true);
		};
	}

	private void AddItemPanel(GameObject prefabs, EquipInfo[] equips, int page, CardInfo selectedCard = null, Action<int, bool> didSelect = null)
	{
		//---
		var go = Instantiate(prefabs) as GameObject;
		// The panel becomes a child of the grid, so the grid positions it with the others.
		ParentChild.MakeParentChild(m_Grid.gameObject, go);

		go.name = NAME_PANEL_LIST + page.ToString("000");
		var com = go.GetComponent<UIEquipListPanel>();

		// The start index is page times 15, so panels 0, 1 and 2 begin at items 0, 15 and 30 until
		// UpdateDisplay refills them.
		com.Init(equips, page * UIEquipListPanel.DISPLAY_ICON_COUNT, _ItemListLayer_PSP2, _DisplaySelectIcon, m_Atlas, selectedCard);
		com.DidSelect = didSelect;

		m_ListArray.Add(com);
	}

	private void UpdateDisplay(EquipInfo[] equips, int displayPage, int dir = 0)
	{
		// Example: on page 2 the panels start at items 30, 45 and 15; on page 0, panel 0 gets -15
		// and is blanked.
		m_ListArray[     1].UpdateIconInfo(equips,  displayPage * UIEquipListPanel.DISPLAY_ICON_COUNT);
		m_ListArray[     2].UpdateIconInfo(equips, (displayPage + 1) * UIEquipListPanel.DISPLAY_ICON_COUNT);
		m_ListArray[     0].UpdateIconInfo(equips, (displayPage - 1) * UIEquipListPanel.DISPLAY_ICON_COUNT);
	}

	/// <summary>
	/// Returns the index of the panel holding the focused item, or int.MinValue if none does.
	/// Panels are checked in the order 1, 2, 0, so a later match replaces an earlier one.
	/// </summary>
	private int UpdateSelectedDisplay(List<EquipInfo> equips, EquipInfo focusEquip, bool forceFocus)
	{
		int chosenFocus = int.MinValue;

		if ( m_ListArray[     1].UpdateSelected(equips, focusEquip, forceFocus) ) chosenFocus = 1;
		if ( m_ListArray[     2].UpdateSelected(equips, focusEquip, forceFocus) ) chosenFocus = 2;
		if ( m_ListArray[     0].UpdateSelected(equips, focusEquip, forceFocus) ) chosenFocus = 0;

		return chosenFocus;
	}

	private int GetScrollDirection()
	{
		// Treats LastViewPage as an offset from the middle panel: 0 gives -1 (back one page), 1
		// gives 0 and 2 gives +1.
		return m_CenterOnChild.LastViewPage - 1;
	}

	private void UpdatePageDisplay()
	{
		UpdatePageDisplay(false, 0);
	}

	private void UpdatePageDisplay(bool force, int page = 0)
	{
		// Kept to tell OverwriteCurosor where the cursor came from.
		int prePage = m_Page.Current;
		int dir = GetScrollDirection();

		// The move is clamped to 0 and Max - 1, so dragging past either end does not leave the
		// range.
		m_Page.Current = m_Page.Current + dir;
		if      (m_Page.Current < 0)               { m_Page.Current = 0; }
		else if (m_Page.Current > (m_Page.Max - 1)) { m_Page.Current = m_Page.Max - 1; }
		// A forced page replaces the computed one and turns the cursor refresh on.
		if (force)
		{
			m_Page.Current	= page;
			isCursorUpdate	= true;
		}

		// Panel 0 is turned off on the first page and panel 2 on the last page, so no empty page
		// can be dragged into view.
		bool isExistPre  = m_Page.Current > 0;
		bool isExistNext = m_Page.Max > 1 && m_Page.Current < m_Page.Max - 1;

		//---
		if (m_ListArray[0].gameObject.activeInHierarchy != isExistPre)  m_ListArray[0].gameObject.SetActive(isExistPre);
		// SetActive is called only when the state changes.
		if (m_ListArray[2].gameObject.activeInHierarchy != isExistNext) m_ListArray[2].gameObject.SetActive(isExistNext);

		// Unhooked while jumping, so the jump itself does not call UpdatePageDisplay again;
		// LateUpdateDisplay hooks it back up.
		m_CenterOnChild.onFinished = null;

		//---
		int jumpPow = m_Page.Current == 0 ? 0 : 1;
		// On page 0 there is no previous panel, so the jump target is 0; otherwise it is 1, the
		// middle panel.
		StartCoroutine( RepositionClip(jumpPow, () => {	LateUpdateDisplay(dir, prePage);	}) );
	}

	private void LateUpdateDisplay(int dir, int prePage)
	{
		// Each later finished centring runs UpdatePageDisplay again, which keeps the paging going.
		m_CenterOnChild.onFinished = UpdatePageDisplay;

		//---
		SetPageText(m_Page.DisplayCurrent, m_Page.Max);

		//---
		SetDiplayDirection();
		// Panels are refilled after the jump, so the middle panel shows the current page again.
		UpdateDisplay(m_Equips, m_Page.Current, dir);
		// Runs after the refill, because UpdateIconInfo clears the marks this sets.
		UpdateSelectedDisplay(m_SelectCache.selectEquips, m_SelectCache.focus, false);

		//---
		OverwriteCurosor(m_Page.Current, prePage, isCursorUpdate);
		// The cursor refresh applies to one display only, until something turns it on again.
		isCursorUpdate = false;

		//---
		if (m_DidFirstSelect != null)
		{
			// Cleared after the call, so the first selection is reported only once.
			m_DidFirstSelect();
			m_DidFirstSelect = null;
		}
	}

	//---

	private void OverwriteCurosor(int current, int preIndex, bool force)
	{
	}

	//--- for CursorPSP2

	public void UpdateCursorLink_Right() { UpdateCursorLink_Right(1); }
	/// <summary>
	/// The public overloads always pass page 1, the middle panel.
	/// </summary>
	private void UpdateCursorLink_Right(int targetPage)
	{
	}

	public void UpdateCursorLink_Left() { UpdateCursorLink_Left(1); }
	private void UpdateCursorLink_Left(int targetPage)
	{
	}
}
