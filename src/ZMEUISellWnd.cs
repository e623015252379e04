/*
 * Confirmation window for selling cards. Open instantiates the prefab, adds this component and
 * runs Init. Init shows the total sale money and, once the icon atlas is ready, builds one list
 * row per card. Buttons stay disabled until Dialog_DispAction reports that the open animation has
 * finished. Closing, through Dispose or the static Close, plays the close animation, and its
 * DidClose callback runs Destroy, which drops the callbacks, releases the atlas and destroys the
 * GameObject.
 */
using System;
using UnityEngine;

public class ZMEUISellWnd : MCView, IDisposable
{
	private Action m_DidOk;
	private Action m_DidCancel;
	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	public static ZMEUISellWnd Open(MergeCardInfo[] list, Action didOK, Action didCancel)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load("Merge/Sell/UISellConfirm")) as GameObject;
		ZMEUISellWnd zMEUISellWnd = gameObject.AddComponent<ZMEUISellWnd>();
		zMEUISellWnd.Init(list, didOK, didCancel);
		return zMEUISellWnd;
	}

	public static void Close()
	{
		// Finds the first instance in the scene. If none exists, it does nothing.
		ZMEUISellWnd zMEUISellWnd = UnityEngine.Object.FindObjectOfType(typeof(ZMEUISellWnd)) as ZMEUISellWnd;
		if (!(zMEUISellWnd == null))
		{
			zMEUISellWnd.Dispose();
		}
	}

	public void Dispose()
	{
		Dialog_DispAction dialog_DispAction = base.gameObject.GetComponent<Dialog_DispAction>();
		dialog_DispAction.Close();
	}

	private void Init(MergeCardInfo[] list, Action didOK, Action didCancel)
	{
		InitInternalLabel(false);
		InitInternalButton(false);
		InitInternalPSP2Cursor();
		PSP2KeyInput.PushCurrentCursor();
		m_DidOk = didOK;
		m_DidCancel = didCancel;
		// With no card list, the sum shows 0 and Init returns before the atlas, the rows and the
		// open animation are set up.
		if (list == null)
		{
			Labels["Label_Sum"].text = string.Format(Labels["Label_Sum"].text, 0);
			return;
		}
		// Totals SellRankMoney over the cards. For example, cards worth 100, 200 and 50 give 350,
		// formatted into the localized text.
		int num = 0;
		foreach (MergeCardInfo mergeCardInfo in list)
		{
			num += mergeCardInfo.SellRankMoney;
		}
		Labels["Label_Sum"].text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_BUY_00"), num);
		// Rows are created only after the atlas reports ready, because each row takes the atlas.
		m_Atlas.Init(delegate
		{
			CreateList(list);
		});
		// Buttons stay disabled until the open animation finishes, when DidOpen re-enables them.
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(false);
		}
		Dialog_DispAction dialog_DispAction = base.gameObject.AddComponent<Dialog_DispAction>();
		dialog_DispAction.Init(base.transform.FindChild("Anchor/Panel/UI_Sell").gameObject);
		dialog_DispAction.DidOpen = delegate
		{
			foreach (UIButtonMessage value2 in Buttons.Values)
			{
				value2.SetEnable(true);
			}
		};
		// Destroy runs only at the end of the close animation, never directly from Dispose.
		dialog_DispAction.DidClose = delegate
		{
			Destroy();
		};
		dialog_DispAction.Open();
	}

	private void Destroy()
	{
		m_DidOk = null;
		m_DidCancel = null;
		m_Atlas.Dispose();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// Instantiates one row per card under the grid, named item_000, item_001 and so on. It then
	/// repositions the grid and resets the scroll panel so the new rows lay out from the top.
	/// </summary>
	private void CreateList(MergeCardInfo[] list)
	{
		UIGrid componentInChildren = base.transform.GetComponentInChildren<UIGrid>();
		UIDraggablePanel componentInChildren2 = base.transform.GetComponentInChildren<UIDraggablePanel>();
		GameObject original = MCSceneAssets.Load<GameObject>("Merge/Sell/SellCardList");
		GameObject gameObject = null;
		for (int i = 0; i < list.Length; i++)
		{
			gameObject = UnityEngine.Object.Instantiate(original);
			gameObject.transform.parent = componentInChildren.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.gameObject.name = "item_" + i.ToString("000");
			ZMEUISellList zMEUISellList = gameObject.AddComponent<ZMEUISellList>();
			zMEUISellList.Init(list[i], m_Atlas);
		}
		componentInChildren.Reposition();
		componentInChildren2.ResetPosition();
	}

	/// <summary>
	/// Runs the OK callback first, then disables every child UIButton so it cannot be pressed
	/// twice. The window itself stays open.
	/// </summary>
	private void onOk()
	{
		if (m_DidOk != null)
		{
			m_DidOk();
		}
		UIButton[] componentsInChildren = base.transform.GetComponentsInChildren<UIButton>();
		foreach (UIButton uIButton in componentsInChildren)
		{
			uIButton.isEnabled = false;
		}
	}

	/// <summary>
	/// Runs the cancel callback, then starts the close animation.
	/// </summary>
	private void onCnacel()
	{
		if (m_DidCancel != null)
		{
			m_DidCancel();
		}
		Dispose();
	}
}
