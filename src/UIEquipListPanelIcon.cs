/*
 * A single equipment slot that draws marks, a level label and an item icon for one EquipInfo, or
 * draws an empty slot when given null. UpdateIconInfo records the item's EquipIndex, or -1 when
 * empty, and resets all marks. If a card is set, an equipped item gets the "selected" mark when it
 * belongs to that card and the "other" mark when it belongs to a different card. UpdateMarks later
 * sets the focus and selection marks. It also refreshes the new and favorite flags from the newest
 * data it is given. OnSelect reports the stored index through DidSelect.
 */
using UnityEngine;
using System;

public class UIEquipListPanelIcon : MCView
{
	//--- Const

	const string ICON_MARK_EQUIP_OTHER		= "Mark_Equip_Other";
	const string ICON_MARK_EQUIP_SELECETED	= "Mark_Equip_Selected";
	const string ICON_MARK_NEW				= "Mark_New";
	const string ICON_MARK_FAVORITE			= "Mark_Favorite";
	const string ICON_MARK_SELECETED		= "Mark_Selected";
	const string ICON_MARK_CURSOR			= "Mark_Text_Selected";
	const string LABEL_UI_EQIP_LEVEL		= "Label_ItemLv";
	const string ICON_UI_EQIP				= "Item";

	/// <summary>
	/// Receives the stored EquipIndex, or -1 for an empty slot, with true for a decision.
	/// </summary>
	public Action<int, bool>	DidSelect = null;

	//---

	[SerializeField]
	private PSP2CursorBase		_CursorBase = null;

	//---
	private ItemIconAtlas		m_Atlas		= null;
	/// <summary>
	/// If null, an equipped item keeps the "other" mark and never gets the "selected" mark.
	/// </summary>
	private CardInfo			m_CardInfo	= null;

	// データ
	private int m_EquipIndex = -1;

	//--- プロパティ
	public bool		isNullable			{ get { return m_EquipIndex == -1; } }

	//--- Method

	/// <summary>
	/// Init
	/// </summary>
	/// <param name="index"></param>
	public void Init(int index, int psp2Layer, ItemIconAtlas atlas, CardInfo cardInfo = null)
	{
		// The view lookups are built before the sprite and label dictionaries are used below.
		InitInternalLabel(false);
		InitInternalSprite();
		InitInternalButton(false);
		InitInternalPSP2Cursor();

		m_Atlas		= atlas;
		m_CardInfo	= cardInfo;
	}

	//---

	public bool IsMatchIndex(int equipIndex)
	{
		// An empty slot never matches, even when equipIndex is -1.
		if (isNullable) return false;
		return m_EquipIndex == equipIndex;
	}

	public bool IsMatchEquip(EquipInfo info)
	{
		// Matches on EquipIndex alone.
		if (info == null || isNullable) return false;
		return info.EquipIndex == m_EquipIndex;
	}

	//---
	public void LinkedCursorUp(PSP2CursorBase up, bool linkedInteractive = false)
	{
	}

	public void InvertLink_Right(PSP2CursorBase right, bool linkedInteractive = false)
	{
	}

	public void InvertLink_Left(PSP2CursorBase left, bool linkedInteractive = false)
	{
	}

	//---

	public void SetCurrent(bool forceCallBack = true)
	{
	}

	/// <summary>
	/// UpdateIconInfo
	/// </summary>
	/// <param name="equipInfo"></param>
	public void UpdateIconInfo(EquipInfo equipInfo)
	{
		//--- データの更新
		bool isNullable		= equipInfo == null;
		// -1 hides the level label in UpdateEquipIcon.
		int  level			= isNullable ? -1 : equipInfo.Level;
		m_EquipIndex		= isNullable ? -1 : equipInfo.EquipIndex;

		//--- 表示物の更新
		if (!isNullable)
		{
			// Every mark is reset from the new data, so nothing from the slot's previous item
			// remains.
			UpdateIsNew(equipInfo.IsNew);
			UpdateFavorite(equipInfo.IsFavorite);
			UpdateSelected(false);
			UpdateEquipOther(equipInfo.IsEquippedCard);
			UpdateEquipSelected(false);

			if (equipInfo.IsEquippedCard && m_CardInfo != null)
			{
				// Example: an item equipped on card 7 while this screen's card is 7 shows the
				// "selected" mark; on card 9 it shows the "other" mark.
				bool isMatchSelected = equipInfo.EquippedCardIndex == m_CardInfo.UniqueCardID;
				UpdateEquipOther(!isMatchSelected);
				UpdateEquipSelected(isMatchSelected);
			}
		}
		else
		{
			// An empty slot shows no marks at all.
			UpdateIsNew(false);
			UpdateFavorite(false);
			UpdateSelected(false);
			UpdateEquipOther(false);
			UpdateEquipSelected(false);
		}

		// Passes the slot index, so an empty slot hides the icon.
		UpdateEquipIcon(level, m_EquipIndex, equipInfo);
	}

	//---

	public void UpdateEquipOther(bool isDisplay)
	{
		Sprites[ICON_MARK_EQUIP_OTHER].enabled = isDisplay;
	}
	public void UpdateEquipSelected(bool isDisplay)
	{
		Sprites[ICON_MARK_EQUIP_SELECETED].enabled = isDisplay;
	}

	private void UpdateIsNew(bool isDisplay)
	{
		Sprites[ICON_MARK_NEW].enabled = isDisplay;
	}

	private void UpdateFavorite(bool isDisplay)
	{
		Sprites[ICON_MARK_FAVORITE].enabled = isDisplay;
	}

	/// <summary>
	/// The focus mark comes from comparing selectedIndex with this slot. isDisplay only drives the
	/// separate cursor mark.
	/// </summary>
	private void UpdateSelected(bool isDisplay, int selectedIndex = int.MinValue)
	{
		Sprites[ICON_MARK_SELECETED].enabled = IsMatchIndex(selectedIndex);
		Sprites[ICON_MARK_CURSOR].enabled = isDisplay;
	}

	/// <summary>
	/// When focusEquip is this slot's item, its new and favorite flags win over the selection
	/// entry. If neither applies, the flags set by UpdateIconInfo stay.
	/// </summary>
	public bool UpdateMarks(bool isSelected, EquipInfo focusEquip, EquipInfo equip)
	{
		//--- 選択状態
		UpdateSelected(isSelected, focusEquip != null ? focusEquip.EquipIndex : int.MinValue);

		//--- 左上のアイコン情報
		if (IsMatchEquip(focusEquip))
		{
			UpdateIsNew(focusEquip.IsNew);
			UpdateFavorite(focusEquip.IsFavorite);
		}
		else if (equip != null)
		{
			UpdateIsNew(equip.IsNew);
			UpdateFavorite(equip.IsFavorite);
		}

		// Callers take true to mean this slot holds the focused item.
		return Sprites[ICON_MARK_SELECETED].enabled;
	}

	//---

	//---

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// UpdateEquipIcon
	/// </summary>
	/// <param name="level"></param>
	/// <param name="equipIconIndex"></param>
	private void UpdateEquipIcon(int level, int equipIconIndex, EquipInfo equipInfo)
	{
		// Shown only for a real item, because UpdateIconInfo passes -1 for empty slots.
		Labels[LABEL_UI_EQIP_LEVEL].enabled = level >= 0;
		Labels[LABEL_UI_EQIP_LEVEL].text   = equipInfo != null ? equipInfo.GetLevelLocalizedText(false) : string.Empty;

		//---
		if (equipIconIndex < 0 || equipInfo == null)
		{
			// Hidden icon with no atlas call, so an empty slot needs no template.
			Sprites[ICON_UI_EQIP].enabled = false;
			return;
		}
		else
		{
			Sprites[ICON_UI_EQIP].enabled = true;
			// The sprite comes from the atlas by the item's template ID; m_Atlas must be set by
			// Init first.
			m_Atlas.SetSprite(Sprites[ICON_UI_EQIP], null, 12, equipInfo.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
		}
	}

	//---

	private void OnSelect()
	{
		// Passing false to SetCurrent is meant to keep it from calling back; DidSelect is then
		// raised once here.
		SetCurrent(false);

		//---
		if (DidSelect != null) DidSelect(m_EquipIndex, true);
	}
}
