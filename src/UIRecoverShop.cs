/*
 * Single-instance recovery shop popup. Open instantiates the prefab and wires the shop list so
 * that a buy click checks the player's coins, confirms the price, sends the coin consume request
 * and refreshes the list. If the player is in a mission without enough HP to proceed, a successful
 * purchase goes straight on to a confirm-and-use flow for a medicine item. Buttons stay disabled
 * while the popup animates, and OnDestroy clears the single instance, restores key input and
 * raises DidClose.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

public class UIRecoverShop : MonoBehaviour
{
	public Action DidClose;

	/// <summary>
	/// Returns null instead of opening a second popup while one already exists.
	/// </summary>
	public static UIRecoverShop Open()
	{
		Debug.Log("UIRecoverShop: " + UIRecoverShop.instance);
		if (UIRecoverShop.instance != null)
		{
			return null;
		}
		// The cursor saved here is restored in onClickClose.
		PSP2KeyInput.PushCurrentCursor();
		GameObject gameObject = UnityEngine.Object.Instantiate(MCSceneAssets.Load(PrefabRoot.Common + "UI/Recover/UIRecoverShop")) as GameObject;
		UIRecoverShop.instance = gameObject.GetComponent<UIRecoverShop>();
		UIRecoverShop.instance.Init();
		return UIRecoverShop.instance;
	}

	/// <summary>
	/// On failure didEnd(false) runs at once with no dialog; on success a confirmation dialog is
	/// shown first and didEnd(true) runs when it is dismissed.
	/// </summary>
	public static void Buy(ShopItemInfo info, Action<bool> didEnd = null)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume(info.ShopItemId, delegate(bool success)
		{
			if (!success)
			{
				if (didEnd != null)
				{
					didEnd(false);
				}
				return;
			}
			UIRecoverShop.DialogOk("SYSTEMPOP_UI_RECOVER_BUY_01", delegate
			{
				if (didEnd != null)
				{
					didEnd(success);
				}
			});
		});
	}

	private void Init()
	{
		// Buttons stay off until the open animation reports DidOpen.
		this.m_ShopList.isBtnEnable = false;
		this.m_ShopList.DidBuy = delegate(ShopItemInfo obj)
		{
			this.BuyItem(obj);
		};
		this.m_Action.Init();
		this.m_Action.DidOpen = delegate()
		{
			this.m_ShopList.isBtnEnable = true;
		};
		this.m_Action.DidClose = delegate()
		{
			// Destroying the object runs OnDestroy, which clears the single instance.
			UnityEngine.Object.Destroy(base.gameObject);
		};
		this.m_Action.Open();
		// Reset to false in OnDestroy.
		PSP2KeyInput.IgnoreGetKeyButton = true;
	}

	public void onClickClose()
	{
		// Also blocks a second close while the close animation is already running.
		if (!this.m_ShopList.isBtnEnable)
		{
			return;
		}
		this.m_ShopList.isBtnEnable = false;
		this.m_Action.Close();
		PSP2KeyInput.PopCurrentCursor();
	}

	/// <summary>
	/// True only in the mission scene when the HP cost of moving on exceeds current HP; a replay
	/// uses the retry cost, e.g. cost 10 with 6 HP gives true.
	/// </summary>
	private bool IsRecovery()
	{
		if (AppMng.Inst.NowScene != Define.EScene.eMission)
		{
			return false;
		}
		if (GameMng.Inst.MissionInfo == null)
		{
			return false;
		}
		if (GameMng.Inst.MissionInfo.QuestInfo == null)
		{
			return false;
		}
		int num = (!GameMng.Inst.MissionInfo.QuestInfo.isReplay) ? GameMng.Inst.MissionInfo.QuestInfo.Mission_MoveHP : GameMng.Inst.MissionInfo.QuestInfo.Mission_Retry_MoveHP;
		return num > GameMng.Inst.PlayerInfo.HP;
	}

	private void BuyItem(ShopItemInfo info)
	{
		if (GameMng.Inst.PlayerInfo.Value.Coin >= info.Price)
		{
			// The message key is chosen from the purchase count via LocalizeName.Quantity, then
			// filled with the price and the product name.
			string text = LocalizeName.Quantity(info.PurchasesNum, "SYSTEMPOP_UI_RECOVER_BUY_00", "SYSTEMPOP_UI_RECOVER_BUY_00_S", false);
			string message = Localization.Localize(text, new object[]
			{
				info.Price,
				info.ProductName
			});
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(message, false, true, false);
			dialog.DidYes += delegate()
			{
				// The list is refreshed whether or not the purchase succeeded.
				UIRecoverShop.Buy(info, delegate(bool success)
				{
					this.m_ShopList.UpdateState();
					if (success && this.IsRecovery())
					{
						this.onClickUse();
					}
				});
				// The dialog closes right away; the purchase result arrives later in the callback.
				dialog.Dispose();
			};
			dialog.DidNo += delegate()
			{
				dialog.Dispose();
			};
		}
		else
		{
			// Without enough coins the player is offered the payment scene instead.
			Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_UI_RECOVER_BUY_02", true, true, false);
			dialog.DidYes += delegate()
			{
				ScenePay.GoToScenePay(null);
				dialog.Dispose();
			};
			dialog.DidNo += delegate()
			{
				dialog.Dispose();
			};
		}
	}

	/// <summary>
	/// Asks to use one medicine item; an error is shown instead when none is held.
	/// </summary>
	private void onClickUse()
	{
		if (GameMng.Inst.PlayerInfo.Value.Item.Medicine == null || GameMng.Inst.PlayerInfo.Value.Item.Medicine.Item_Count <= 0)
		{
			UIRecoverShop.DialogOk("UI_RECOVER_USE_ERROR_001", null);
			return;
		}
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open("UI_RECOVER_USE_B", true, true, false);
		dialog.DidYes += delegate()
		{
			dialog.Dispose();
			// At full HP nothing is used, an error is shown and the shop closes.
			if (GameMng.Inst.PlayerInfo.HP >= GameMng.Inst.PlayerInfo.HPMax)
			{
				UIRecoverShop.DialogOk("UI_RECOVER_USE_ERROR_000B", delegate()
				{
					this.onClickClose();
				});
				return;
			}
			// Only a successful use shows the result and closes the shop; a failure leaves the
			// shop open with no message here.
			ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestMedicineUse(delegate(bool bSuccess)
			{
				if (bSuccess)
				{
					UIRecoverShop.DialogOk("UI_RECOVER_USE_RESULT_000B", delegate()
					{
						this.onClickClose();
					});
				}
			});
		};
		dialog.DidNo += delegate()
		{
			dialog.Dispose();
		};
	}

	/// <summary>
	/// Disposes the OK dialog before calling the continuation.
	/// </summary>
	private static void DialogOk(string message, Action didClose = null)
	{
		Dialog_SystemOk dialog = Dialog_SystemOk.Open(message, true, true, true);
		dialog.DidOk += delegate()
		{
			dialog.Dispose();
			if (didClose != null)
			{
				didClose();
			}
		};
	}

	private void OnDestroy()
	{
		UIRecoverShop.instance = null;
		if (this.DidClose != null)
		{
			this.DidClose();
		}
		// Cleared after the call so DidClose runs at most once.
		this.DidClose = null;
		PSP2KeyInput.IgnoreGetKeyButton = false;
		Debug.Log("Recover Dialog Destroy");
	}

	private static UIRecoverShop instance;

	[SerializeField]
	private Dialog_DispAction m_Action;

	[SerializeField]
	private UIRecoverShopList m_ShopList;
}
