/*
 * Tutorial overlay for the merge screen. Create instantiates the prefab and initializes it.
 * Display(true) reads the current step from TutorialMng, hides all pointers and plays that step's
 * event. When the event closes, its callback advances the tutorial, shows the pointer for the next
 * action and sets m_IsEnd. The merge screen toggles pointers during a step through SetDispIcon,
 * DispIconMergeOK and the related calls. m_IsEnd is false while an event plays and true once it
 * ends or the overlay is hidden.
 */
using System;
using UnityEngine;

public class ZMEUITutorial : MonoBehaviour
{
	[SerializeField]
	private GameObject m_uiTextSelectCard;
	[SerializeField]
	private GameObject m_uiTextConfirm;
	[SerializeField]
	private GameObject m_uiScrollArrow;
	[SerializeField]
	private GameObject m_PSP2ScrollArrowAnchor;
	[SerializeField]
	private GameObject PSP2InfoDialog;
	/// <summary>
	/// Guards against running Init twice, since Create calls it directly and Unity's Start calls it
	/// again.
	/// </summary>
	private bool m_Init;
	private bool m_Disp;
	private TutorialDefine.ETutorialEvent m_Step = TutorialDefine.ETutorialEvent.eBeforeMerge;
	private bool m_IsEnd;
	private bool m_IsDispIconMerge;
	private SceneZombieMergeEmpower m_Scene;
	private GameObject m_IconScroll;
	private GameObject m_IconMerge;
	private GameObject m_IconSacrifice;
	private GameObject m_IconOK;
	private GameObject m_IconCockTail;
	private GameObject m_IconSelectCockTail;
	private GameObject m_TextPick;
	private BoxCollider m_ColiPanel;
	private EventStage m_EventStage;
	private PSP2CursorBase m_prevCursor;

	public static ZMEUITutorial Create()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/UI/UI_Tutorial_Gousei")) as GameObject;
		ZMEUITutorial componentInChildren = gameObject.GetComponentInChildren<ZMEUITutorial>();
		componentInChildren.Init();
		return componentInChildren;
	}

	/// <summary>
	/// Finds the pointer objects by child path and makes the pick text blink. It creates the event
	/// stage under the merge UI's camera panel and begins with the collider off and every pointer
	/// hidden.
	/// </summary>
	private void Init()
	{
		if (m_Init)
		{
			return;
		}
		m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		m_Disp = false;
		m_IsEnd = false;
		m_Step = TutorialDefine.ETutorialEvent.eOpening1;
		m_IconScroll = base.transform.FindChild("Icon_Scrollarrow").gameObject;
		m_IconMerge = base.transform.FindChild("Scale/Icon_Triangle_Gousei").gameObject;
		m_IconSacrifice = base.transform.FindChild("Scale/Icon_Triangle_Kettei").gameObject;
		m_IconCockTail = base.transform.FindChild("Scale/Icon_Triangle_Cocktail").gameObject;
		m_IconOK = base.transform.FindChild("Cost/Icon_Triangle_OK").gameObject;
		m_TextPick = base.transform.FindChild("Text_Pick").gameObject;
		m_TextPick.AddComponent<BlinkAnim>();
		m_ColiPanel = base.transform.FindChild("PanelColi").gameObject.GetComponent<BoxCollider>();
		SetColiPanel(false);
		GameObject gameObject = GameObject.Find("UI_ZombieMergeEmpower/Camera/Panel");
		m_EventStage = EventStage.Create(m_Scene.EVENT_STAGE, gameObject);
		ParentChild.MakeParentChild(gameObject, m_EventStage.gameObject);
		Invalid();
		m_Init = true;
	}

	private void Invalid()
	{
		m_IconScroll.SetActive(false);
		m_IconMerge.SetActive(false);
		m_IconSacrifice.SetActive(false);
		m_IconOK.SetActive(false);
		m_IconCockTail.SetActive(false);
		DispSacrificeText(false);
	}

	public void Display(bool disp)
	{
		m_Disp = disp;
		if (disp)
		{
			// The step comes from the stored integer. eOpening1 is handled like eMergeButton. For
			// an unlisted step no event plays and m_IsEnd stays false.
			m_Step = (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep;
			m_IsEnd = false;
			Invalid();
			switch (m_Step)
			{
			case TutorialDefine.ETutorialEvent.eMergeButton:
			case TutorialDefine.ETutorialEvent.eOpening1:
				MergeButton();
				break;
			case TutorialDefine.ETutorialEvent.eSacrificeSelect:
				SacrificeSelect();
				break;
			case TutorialDefine.ETutorialEvent.eMergeExec:
				MergeExec();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailButton:
				CocktailButton();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailExec:
				CocktailExec();
				break;
			case TutorialDefine.ETutorialEvent.eCocktailEnd:
				CocktailEnd();
				break;
			}
		}
		else
		{
			m_IsEnd = true;
		}
	}

	public void SetDispIcon(bool disp, CardDefine.ERank rank = CardDefine.ERank.eRank1)
	{
		// Pointers appear only for rank 2 or above. Because rank defaults to eRank1,
		// SetDispIcon(true) alone hides both pointers.
		if (!disp || rank < CardDefine.ERank.eRank2)
		{
			m_IconMerge.SetActive(false);
			m_IconCockTail.SetActive(false);
			return;
		}
		// Only the eMergeButton and eCocktailButton steps show a pointer. Other steps leave both
		// unchanged.
		switch (m_Step)
		{
		case TutorialDefine.ETutorialEvent.eMergeButton:
			m_IconMerge.SetActive(disp);
			break;
		case TutorialDefine.ETutorialEvent.eCocktailButton:
			m_IconCockTail.SetActive(disp);
			break;
		}
	}

	/// <summary>
	/// Gates DispIconMergeOK. Turning it off also hides the sacrifice pointer at once.
	/// </summary>
	public void SetIsDispIconMerge(bool disp)
	{
		m_IsDispIconMerge = disp;
		if (!disp)
		{
			m_IconSacrifice.SetActive(false);
		}
	}

	public void DispSacrificeText(bool disp)
	{
		m_TextPick.SetActive(disp);
	}

	public void DispIconMergeOK(bool disp)
	{
		if (m_IsDispIconMerge)
		{
			if (disp)
			{
				// The same sacrifice pointer is moved to a fixed local position so it marks the OK
				// button.
				Vector3 localPosition = m_IconSacrifice.transform.localPosition;
				localPosition.x = 260f;
				localPosition.y = -65f;
				m_IconSacrifice.transform.localPosition = localPosition;
			}
			m_IconSacrifice.SetActive(disp);
		}
	}

	public void DispIconSelectCockTail(bool disp)
	{
		// This pointer exists only after the CocktailExec event has closed.
		if (!(m_IconSelectCockTail == null))
		{
			m_IconSelectCockTail.SetActive(disp);
		}
	}

	public void SetColiPanel(bool enable)
	{
		m_ColiPanel.enabled = enable;
	}

	public bool IsEnd()
	{
		return m_IsEnd;
	}

	private void Start()
	{
		Init();
	}

	/// <summary>
	/// The callback is attached to DidClose before Open, so it fires when the auto-closing event
	/// ends.
	/// </summary>
	private void StartEvent(int eventID, Action didEnd)
	{
		if (didEnd != null)
		{
			EventStage.Inst.DidClose += didEnd;
		}
		EventStage.Inst.Open(eventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
	}

	private void MergeButton()
	{
		// Saves the current cursor, and SetPrevCursor clears it 0.1 s after the event closes.
		// Invoke uses the method name as a string, so renaming SetPrevCursor stops the call.
		// CocktailButton and CocktailExec schedule no such clearing.
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			m_IconScroll.SetActive(true);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	private void SacrificeSelect()
	{
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			m_IconSacrifice.SetActive(true);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	private void MergeExec()
	{
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			m_IconOK.SetActive(true);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	private void CocktailButton()
	{
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			m_IconScroll.SetActive(true);
			m_IsEnd = true;
		});
	}

	private void CocktailExec()
	{
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			// Finds the open cocktail window and places a new pointer under its panel, which
			// DispIconSelectCockTail later toggles.
			ZMEUICocktail zMEUICocktail = UnityEngine.Object.FindObjectOfType(typeof(ZMEUICocktail)) as ZMEUICocktail;
			GameObject gameObject = zMEUICocktail.gameObject.transform.FindChild("Anchor/Panel").gameObject;
			m_IconSelectCockTail = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/UI/Icon_Triangle_CocktailList")) as GameObject;
			ParentChild.MakeParentChild(gameObject, m_IconSelectCockTail);
			m_IconSelectCockTail.SetActive(true);
			m_IsEnd = true;
		});
	}

	private void CocktailEnd()
	{
		m_prevCursor = PSP2KeyInput.CurrentCursor;
		StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(), delegate
		{
			GameMng.Inst.TutorialMng.SetNextEvent();
			// Creates the return icon and turns the collider panel off.
			UITutorialReturnIcon.Create();
			SetColiPanel(false);
			m_IsEnd = true;
			Invoke("SetPrevCursor", 0.1f);
		});
	}

	private void SetPrevCursor()
	{
		m_prevCursor = null;
	}

	/// <summary>
	/// Builds a state summary, with the event ID as 8 hex digits, into a local string only.
	/// </summary>
	private void Dump()
	{
		string text = string.Empty;
		text = text + "Disp         : " + m_Disp + "\n" + "IsEnd        : " + m_IsEnd + "\n" + "Step         : " + m_Step.ToString() + "\n" + "EventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId().ToString("x8");
	}
}
