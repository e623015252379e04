/*
 * One button in the sort or filter window that reports one value when pressed. Init chooses
 * whether that value is the button's sort type or its filter type. IsMatch and IsInclude let the
 * window check whether the button belongs to a given set of types, for example to hide filters.
 */
using UnityEngine;
using System;

public class UIEquipSortWindowButton : MonoBehaviour
{
	//--- pSP2
	[SerializeField] PSP2CursorBase _CursorBase = null;

	//---
	public Action<int> DidSelect = null;

	//---
	[SerializeField] EquipDefine.ESortType		m_SortType		= EquipDefine.ESortType.eMax;
	/// <summary>
	/// Both types are set in the inspector; Init picks which one the button reports.
	/// </summary>
	[SerializeField] EquipDefine.EFilterType	m_FilterType	= EquipDefine.EFilterType.eMax;

	//---
	private int m_IndexValue = -1;

	//--- Method

	public void Init(EquipDefine.ESortMode mode)
	{
		// Any mode other than eSort reports the filter type.
		if (mode == EquipDefine.ESortMode.eSort) m_IndexValue = (int)m_SortType;
		else                                     m_IndexValue = (int)m_FilterType;
	}

	public bool IsMatch(EquipDefine.EFilterType filter) { return m_FilterType == filter; }
	public bool IsMatch(EquipDefine.ESortType sort)     { return m_SortType   == sort;   }
	/// <summary>
	/// Returns false for an empty list.
	/// </summary>
	public bool IsInclude(params EquipDefine.EFilterType[] filters) { foreach (var filter in filters) if (IsMatch(filter)) return true; return false;}
	public bool IsInclude(params EquipDefine.ESortType[] sorts)     { foreach (var sort   in sorts  ) if (IsMatch(sort  )) return true; return false;}

	//---

	public void SetCurrentCursor()
	{
	}

	public void LinkedCursor(UIEquipSortWindowButton otherUp = null, UIEquipSortWindowButton otherDown = null)
	{
	}

	//---
	private void Start()
	{}
	private void Update()
	{}

	//--- 選択してやりたいこと
	private void onSelect()
	{
		// Reports -1 if Init has not run.
		if (DidSelect != null) DidSelect(m_IndexValue);
	}
}
