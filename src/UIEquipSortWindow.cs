/*
 * A popup list of sort or filter buttons, and m_Mode picks which. Init connects each button to
 * DidEnter and attaches a Dialog_DispAction to the popup panel. That dialog opens the popup,
 * enables the buttons once opening finishes and destroys this object when it closes. A button
 * press reports its value through DidEnter and then runs Dispose. Dispose disables the buttons and
 * starts the close. The filter overload also hides the buttons for filters that should not be
 * offered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIEquipSortWindow : MCView
{
	[SerializeField]
	private EquipDefine.ESortMode m_Mode = EquipDefine.ESortMode.eSort;

	[SerializeField]
	private UIGrid m_Grid = null;
	[SerializeField]
	private List<UIEquipSortWindowButton> m_Buttons = null;

	//---
	public Action<int> DidEnter = null;
	/// <summary>
	/// Called by onClose at most once per window, and also called directly by callers that want the
	/// window closed.
	/// </summary>
	public Action DidClose = null;

	//--- Method

	public void Init()
	{
		//---
		InitInternalLabel(false);
		InitInternalButton(false);
		InitInternalSprite();

		//---
		for (int i = 0; i < m_Buttons.Count; i++)
		{
			// Each button takes its sort or filter value from the mode, so Init must run before
			// any press.
			m_Buttons[i].Init(m_Mode);
			// Added with +=, so calling Init twice would report every press twice.
			m_Buttons[i].DidSelect += (selectButtonIndex) => {
				DelegateButtonSelect(selectButtonIndex);
			};
		}

		//---
		var dda = gameObject.AddComponent<Dialog_DispAction>();
		// The popup is expected at this path under the window.
		dda.Init(transform.FindChild("Anchor/Panel/Popup_SortList").gameObject);
		// Buttons stay disabled until the opening animation ends.
		dda.DidOpen = OnDialogOpened;
		// The window object is destroyed only once the close has finished.
		dda.DidClose = () => {
			GameObject.Destroy(gameObject);
		};
		dda.Open();

		//---
		if (m_Mode != EquipDefine.ESortMode.eFilter) UpdateLinkedCursor(true);
	}

	public void Init(params EquipDefine.EFilterType[] ignoreFilters)
	{
		// 通常の初期化
		Init();

		// The filter list is applied only in filter mode.
		if (m_Mode != EquipDefine.ESortMode.eFilter) return;

		for (int i = 0; i < m_Buttons.Count; ++i)
		{
			// Matching buttons are turned off, and the grid is repositioned so no gaps are left.
			if (m_Buttons[i].IsInclude(ignoreFilters)) m_Buttons[i].gameObject.SetActive(false);
		}

		m_Grid.repositionNow = true;
		UpdateLinkedCursor(true);
	}

	public void Dispose()
	{
		// Expects the Dialog_DispAction that Init added.
		var dda = gameObject.GetComponent<Dialog_DispAction>();

		//---
		foreach (var btn in Buttons.Values) btn.SetEnable(false);
		dda.Close();
	}

	//---

	private void Start()
	{}
	private void Update()
	{}

	public void UpdateLinkedCursor(bool setCurrent)
	{
	}

	//---

	private void DelegateButtonSelect(int selectButtonIndex)
	{
		if (DidEnter != null) DidEnter(selectButtonIndex);
		// Reports the choice first and then closes, so the handler runs while the window is still
		// present.
		this.Dispose();
	}

	public void onClose()
	{
		// Disabling the component first means repeated calls run DidClose only once.
		if (!base.enabled) return;
		base.enabled = false;
		if (DidClose != null) DidClose();
	}

	// 画面が表示されきったときに呼ばれる
	private void OnDialogOpened()
	{
		// Enables only after the dialog is fully shown, so a press cannot come in during the
		// opening animation.
		foreach (var btn in Buttons.Values) btn.SetEnable(true);
	}
}
