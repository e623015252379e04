/*
 * Shows one page of equipment as DISPLAY_ICON_COUNT icon slots and relays each slot's selection
 * through DidSelect. Init gives each slot its absolute list index and then fills the page.
 * UpdateIconInfo refills the slots from any start position and blanks the slots with no data.
 * UpdateSelected applies the selection and focus marks to each slot. It can also put the cursor on
 * the focused slot.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIEquipListPanel : MonoBehaviour
{
	public const int DISPLAY_ICON_COUNT = 15;

	[SerializeField]
	public GameObject m_EquipItem = null;

	[SerializeField]
	public UIEquipListPanelIcon[] m_EquipIcon = null;

	//--- for PSP2

	public Action<int, bool>	DidSelect = null;

	//---

	private bool				m_isDisplaySelectIcon = false;

	//--- Methods

	public void Init(EquipInfo[] equipInfoList, int headIndex, int psp2Layer, bool displaySelectIcon, ItemIconAtlas atlas, CardInfo cardInfo)
	{
		m_isDisplaySelectIcon = displaySelectIcon;

		// m_EquipIcon must hold at least DISPLAY_ICON_COUNT entries, because the loop indexes it
		// without checking.
		for (int i = 0; i < DISPLAY_ICON_COUNT; ++i)
		{
			m_EquipIcon[i].Init(headIndex + i, psp2Layer, atlas, cardInfo);
			// The slot handler reads DidSelect when it fires, so a handler assigned to the panel
			// later is still reached.
			m_EquipIcon[i].DidSelect = (int equipIndx, bool isDecision) => {	if (DidSelect != null) DidSelect(equipIndx, isDecision);	};
		}

		UpdateIconInfo(equipInfoList, headIndex);
	}

	public void UpdateIconInfo(EquipInfo[] equips, int headIndex)
	{
		int index = 0;
		// A negative headIndex fills no slot, so the whole panel is blanked; a panel before page 0
		// gets this.
		if (headIndex >= 0)
		{
			// Example: with 20 items and headIndex 15, slots 0 to 4 show items 15 to 19 and the
			// second loop blanks slots 5 to 14.
			for (; index < DISPLAY_ICON_COUNT && headIndex < equips.Length; ++index, ++headIndex)
			{
				m_EquipIcon[index].UpdateIconInfo(equips[headIndex]);
			}
		}

		for (; index < DISPLAY_ICON_COUNT; ++index)
		{
			m_EquipIcon[index].UpdateIconInfo(null);
		}
	}

	public bool UpdateSelected(List<EquipInfo> equips, EquipInfo focusEquip, bool forceFocus)
	{
		EquipInfo _equip = null;
		bool isMatch = false;
		bool isUpdateFocus = false;

		// A null selection list is treated as empty, so every selection mark is cleared.
		if (equips == null) equips = new List<EquipInfo>();

		foreach (var icon in m_EquipIcon)
		{
			// Finds the selected entry whose EquipIndex matches this slot; a blank slot matches
			// nothing.
			_equip = equips.Find((info) => { return icon.IsMatchEquip(info); });
			isMatch = (_equip != null);

			// The selection cursor mark is shown only if the slot is selected and this panel is
			// set to show select icons. UpdateMarks returns true when the slot is the focused
			// equipment.
			if (icon.UpdateMarks((isMatch && m_isDisplaySelectIcon), focusEquip, _equip))
			{
				if (forceFocus)
				{
					icon.SetCurrent(true);
					isUpdateFocus = true;
				}
			}
		}

		// True only when forceFocus was set and some slot on this panel matched the focus.
		return isUpdateFocus;
	}

	//---
	public void LinkedCursor_Up(PSP2CursorBase _sort = null, PSP2CursorBase _filter = null)
	{
	}

	public void InvertLinks_Right(PSP2CursorBase _right = null, bool interactive = false)
	{
	}

	public void InvertLinks_Left(PSP2CursorBase _left = null, bool interactive = false)
	{
	}

	//---

	public void SetCurrent()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
