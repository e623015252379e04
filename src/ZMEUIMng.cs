/*
 * Decides which widgets of the merge/empower screen are visible. Init wires the info bar, status
 * manager, outline, buttons, lists, sacrifice list, sell panel and tutorial, then hides
 * everything. Each SetScene overload first hides every widget through SetDispDisable and then
 * shows only the widgets for the requested mode or sub-mode, so nothing from the previous state
 * stays on screen. The sacrifice-selection states store their merge type in m_PrevType, and the
 * later confirm state reads it back, so a selection state must come before a confirm state. The
 * status panels opened in the merge and empower states are passed to subscribers through two
 * events.
 */
using System;
using UnityEngine;

public class ZMEUIMng : MonoBehaviour
{
	[SerializeField]
	private ZMEUIOutlineMng m_UIOutlineMng;
	[SerializeField]
	private ZMEUIButton m_UIButton;
	[SerializeField]
	private ZMEUIMergecost m_UIMergecost;
	[SerializeField]
	private ZMEUISell m_UISell;
	private SceneZombieMergeEmpower m_Scene;
	/// <summary>
	/// Null until Init finds it by child path. SetDispDisable dereferences it, so Init must run
	/// before any SetScene call.
	/// </summary>
	private ZMEUISacrificeList m_UISacrificeList;
	private ZMEUITutorial m_UITutorial;
	private UIInfobar m_Infobar;
	/// <summary>
	/// Assigned only when the ability-reset sub-mode opens the window. SetDispDisable closes the
	/// window through the static Close without clearing this field.
	/// </summary>
	private ZMEUIAbilityReset m_UIAbilityReset;
	private ZMEUIStatusMng m_UIStatusMng = new ZMEUIStatusMng();
	private ZMEUICocktailList m_UICocktailList = new ZMEUICocktailList();
	private ZMEUISortList m_UISortList = new ZMEUISortList();
	/// <summary>
	/// Merge type chosen by the last sacrifice-selection state. SetDispMergeConfirm hands it to the
	/// cost panel, and it stays eNone until a selection state has run.
	/// </summary>
	private ZombieMergeDefine.EType m_PrevType = ZombieMergeDefine.EType.eNone;

	public ZMEUIStatusMng StatusMng
	{
		get
		{
			return m_UIStatusMng;
		}
	}

	public ZMEUIOutlineMng OutlineMng
	{
		get
		{
			return m_UIOutlineMng;
		}
	}

	public ZMEUIButton Button
	{
		get
		{
			return m_UIButton;
		}
	}

	public ZMEUICocktailList CocktailList
	{
		get
		{
			return m_UICocktailList;
		}
	}

	public ZMEUISortList SortList
	{
		get
		{
			return m_UISortList;
		}
	}

	public ZMEUIMergecost Mergecost
	{
		get
		{
			return m_UIMergecost;
		}
	}

	public ZMEUISacrificeList SacrificeList
	{
		get
		{
			return m_UISacrificeList;
		}
	}

	public ZMEUISell Sell
	{
		get
		{
			return m_UISell;
		}
	}

	public ZMEUIAbilityReset AbilityReset
	{
		get
		{
			return m_UIAbilityReset;
		}
	}

	public ZMEUITutorial Tutorial
	{
		get
		{
			return m_UITutorial;
		}
	}

	/// <summary>
	/// Reflects only the sell panel's popup, not popups owned by other widgets.
	/// </summary>
	public bool IsPopUpOpen
	{
		get
		{
			return m_UISell.IsPopUpOpen;
		}
	}

	public bool IsButtonPress
	{
		get
		{
			return m_UIButton.IsButtonPress;
		}
	}

	/// <summary>
	/// Raised with the MUIStatus that the status manager returns when its panel opens in merge
	/// mode. With no subscribers, nothing is raised.
	/// </summary>
	public event Action<MUIStatus> DidOpenUIStatusEvent_L;

	public event Action<MUIStatus> DidOpenUIStatusEvent_Empower;

	/// <summary>
	/// The scene is looked up first because the info bar, status manager and sacrifice list all use
	/// it. The sacrifice list must be found before the closing SetDispDisable, which dereferences
	/// it.
	/// </summary>
	public void Init(MergeCardInfo mergeCard, int cardMax)
	{
		m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		m_Infobar = UIInfobar.Attach(m_Scene.INFO_BAR, base.gameObject);
		m_Infobar.Init(true);
		m_Infobar.SetBntFunction(m_Scene.gameObject, "BtnReturn_OnClick");
		m_UIStatusMng.Init(mergeCard, m_Scene);
		m_UIOutlineMng.Init(0, cardMax, mergeCard.ExpRatio, mergeCard.ReincarnatePointRatio);
		m_UIButton.Init();
		m_UICocktailList.Init();
		m_UISortList.Init();
		m_UIMergecost.Init();
		m_UISacrificeList = base.transform.FindChild("Camera/Panel/SacrificeList").gameObject.GetComponent<ZMEUISacrificeList>();
		m_UISacrificeList.Init(m_Scene);
		// The sacrifice-list button is on whenever the card can be re-deathed, and otherwise only
		// at max level. For example, a card that is below max level and not re-death-enabled gets
		// the button off.
		if (mergeCard.IsEnableRedeath)
		{
			m_UISacrificeList.SetButton(true);
		}
		else
		{
			m_UISacrificeList.SetButton(mergeCard.IsLevelMax);
		}
		m_UISell.Init();
		m_UITutorial = ZMEUITutorial.Create();
		// Everything starts hidden until the caller picks a mode with SetScene.
		SetDispDisable();
	}

	public void SetScene(ZombieMergeDefine.EMode mode)
	{
		SetDispDisable();
		// Only merge and sell have layouts here. Any other mode leaves the screen fully hidden.
		switch (mode)
		{
		case ZombieMergeDefine.EMode.eMerge:
			SetDispMerge();
			break;
		case ZombieMergeDefine.EMode.eSell:
			SetDispSell();
			break;
		}
	}

	public void SetScene(ZombieMergeDefine.ESubMode subMode)
	{
		SetDispDisable();
		// eMergeResult, and any sub-mode not listed, leaves the screen fully hidden after
		// SetDispDisable.
		switch (subMode)
		{
		case ZombieMergeDefine.ESubMode.eSelectMerge:
			SetDispSelectMerge();
			break;
		case ZombieMergeDefine.ESubMode.eSelectReDeath:
			SetDispSelectReDeath();
			break;
		case ZombieMergeDefine.ESubMode.eSelectEmpower:
			SetDispSelectEmpower();
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
			SetDispSelectSacrifice_Single(ZombieMergeDefine.EType.eMerge);
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
			SetDispSelectSacrifice_Single(ZombieMergeDefine.EType.eReDeath);
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
			SetDispSelectSacrifice_Multi(ZombieMergeDefine.EType.eMerge);
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
			SetDispSelectSacrifice_Multi(ZombieMergeDefine.EType.eReDeath);
			break;
		case ZombieMergeDefine.ESubMode.eMergeConfirm:
			SetDispMergeConfirm(ZombieMergeDefine.EType.eMerge);
			break;
		case ZombieMergeDefine.ESubMode.eReDeathConfirm:
			SetDispMergeConfirm(ZombieMergeDefine.EType.eReDeath);
			break;
		case ZombieMergeDefine.ESubMode.eAbirityReset:
			SetAbirityReset();
			break;
		case ZombieMergeDefine.ESubMode.eMergeResult:
			break;
		}
	}

	public void SetInformation(string key)
	{
		m_Infobar.SetInformation(key);
	}

	public void SetInfobarValid()
	{
		m_Infobar.BtnValid();
	}

	public void SetInfobarInvalid()
	{
		m_Infobar.BtnInvalid();
	}

	/// <summary>
	/// This is the baseline for every state. It resets every widget, including the cocktail popup
	/// and the sacrifice counter (set to 0), and closes any ability-reset window.
	/// </summary>
	private void SetDispDisable()
	{
		m_UIStatusMng.SetDispAll(false);
		m_UIOutlineMng.SetDispAll(false);
		m_UIButton.SetDisplay(false);
		m_UICocktailList.SetDisp(false);
		m_UICocktailList.SetPopup(false);
		m_UISortList.SetDisp(false);
		m_UIMergecost.SetDisplay(false, ZombieMergeDefine.EType.eNone, false);
		m_UISacrificeList.SetDisp(false);
		m_UISacrificeList.SetDispSelect(false);
		m_UISacrificeList.SetNumber(false, 0);
		m_UISell.SetDisplay(false);
		ZMEUIAbilityReset.Close();
	}

	private void SetDispMerge()
	{
		// The large status panel's MUIStatus is forwarded to subscribers before the buttons
		// appear.
		MUIStatus arg = m_UIStatusMng.SetDisp_L(true);
		if (this.DidOpenUIStatusEvent_L != null)
		{
			this.DidOpenUIStatusEvent_L(arg);
		}
		m_UIButton.SetDisplay(true);
	}

	private void SetDispSell()
	{
		// The sell layout uses the small status view and hides the outline's selected-card slot.
		m_UIStatusMng.SetDisp_s(true, true);
		m_UIOutlineMng.Outline_Select.SetDispCard(false);
		m_UISell.SetDisplay(true);
	}

	/// <summary>
	/// Differs from SetDispSelectReDeath only in the outline card shown and the type passed to the
	/// cost panel. The exec button stays hidden until the confirm state.
	/// </summary>
	private void SetDispSelectMerge()
	{
		m_UIOutlineMng.Outline_Base.SetDispCard(true);
		m_UISacrificeList.SetDisp(true);
		m_UISacrificeList.SetDispSelect(true);
		m_UISacrificeList.SetDispSacrificeCard(false);
		m_UIMergecost.SetDisplay(true, ZombieMergeDefine.EType.eMerge, false);
		m_UIMergecost.SetDisplaySelectBtn(true);
		m_UIMergecost.SetDisplayExecBtn(false);
		m_UIMergecost.SetEnableSelectBtn(true);
	}

	private void SetDispSelectReDeath()
	{
		m_UIOutlineMng.Outline_ReDeath.SetDispCard(true);
		m_UISacrificeList.SetDisp(true);
		m_UISacrificeList.SetDispSelect(true);
		m_UISacrificeList.SetDispSacrificeCard(false);
		m_UIMergecost.SetDisplay(true, ZombieMergeDefine.EType.eReDeath, false);
		m_UIMergecost.SetDisplaySelectBtn(true);
		m_UIMergecost.SetDisplayExecBtn(false);
		m_UIMergecost.SetEnableSelectBtn(true);
	}

	private void SetDispSelectEmpower()
	{
		MUIStatus arg = m_UIStatusMng.SetDisp_Empower(true);
		if (this.DidOpenUIStatusEvent_Empower != null)
		{
			this.DidOpenUIStatusEvent_Empower(arg);
		}
		m_UICocktailList.SetDisp(true);
	}

	/// <summary>
	/// Single selection shows no select button. Only the multi variant offers one.
	/// </summary>
	private void SetDispSelectSacrifice_Single(ZombieMergeDefine.EType type)
	{
		m_UIStatusMng.SetDisp_s(true, false);
		m_UIOutlineMng.Outline_Select.SetDispCard(false);
		m_UIMergecost.SetDisplay(true, type, true);
		m_UIMergecost.SetDisplaySelectBtn(false);
		m_UIMergecost.SetDisplayExecBtn(false);
		m_PrevType = type;
	}

	private void SetDispSelectSacrifice_Multi(ZombieMergeDefine.EType type)
	{
		m_UIStatusMng.SetDisp_s(true, false);
		m_UIOutlineMng.Outline_Select.SetDispCard(false);
		m_UIMergecost.SetDisplay(true, type, true);
		m_UIMergecost.SetDisplaySelectBtn(true);
		m_UIMergecost.SetDisplayExecBtn(false);
		// While the tutorial is unfinished, the select button is shown but disabled.
		if (!TutorialMng.Inst.IsEnd)
		{
			m_UIMergecost.SetEnableSelectBtn(false);
		}
		else
		{
			m_UIMergecost.SetEnableSelectBtn(true);
		}
		m_PrevType = type;
	}

	/// <summary>
	/// The outline card follows the type argument, but the cost panel uses m_PrevType from the
	/// earlier selection state. For example, eReDeathConfirm after eSelectSacrificeReDeath_Multi
	/// gives eReDeath for both.
	/// </summary>
	private void SetDispMergeConfirm(ZombieMergeDefine.EType type)
	{
		switch (type)
		{
		case ZombieMergeDefine.EType.eMerge:
			m_UIOutlineMng.Outline_Base.SetDispCard(true);
			break;
		case ZombieMergeDefine.EType.eReDeath:
			m_UIOutlineMng.Outline_ReDeath.SetDispCard(true);
			break;
		}
		m_UISacrificeList.SetDisp(true);
		m_UISacrificeList.SetDispSelect(false);
		m_UIMergecost.SetDisplay(true, m_PrevType, false);
		m_UIMergecost.SetDisplaySelectBtn(false);
		m_UIMergecost.SetDisplayExecBtn(true);
		// The exec button is disabled until the tutorial ends.
		if (!TutorialMng.Inst.IsEnd)
		{
			m_UIMergecost.SetEnableExecBtn(false);
		}
		else
		{
			m_UIMergecost.SetEnableExecBtn(true);
		}
	}

	/// <summary>
	/// Kept so the AbilityReset property can expose the opened window.
	/// </summary>
	private void SetAbirityReset()
	{
		m_UIAbilityReset = ZMEUIAbilityReset.Open();
	}
}
