/*
 * Runs a dialog that sells Colosseum tickets for coins. Open saves the key cursor, instantiates
 * the prefab and runs Init, which fills the coin and remaining-purchase labels, routes the list's
 * buy callback to BuyItem and starts the open animation. BuyItem checks coins and two ticket caps
 * before asking for confirmation, then calls the static Buy, whose result refreshes the labels and
 * the option panel's ticket count. Closing plays the close animation; its DidClose destroys the
 * object, and OnDestroy then fires this panel's DidClose and restores key input.
 */
using UnityEngine;

using System;

public class UIColTicketShop : MonoBehaviour
{
        // 閉じる前に呼ばれる
    public Action DidClose = null;

    [SerializeField]
    Dialog_DispAction m_Action = null;

    [SerializeField]
    UIRecoverShopList m_ShopList = null;

    [SerializeField]
    UILabel m_CoinNum = null;

    [SerializeField]
    UILabel m_BuyLimit = null;

    [SerializeField]
    UILabel m_LimitWord = null;

    private UIColosseumOption m_ColosseumOption;

    public UIColTicketShop()
    {
    }

    public static UIColTicketShop Open(UIColosseumOption ColosseumOption)
    {
        // Saves the current cursor here; onClickClose restores it with PopCurrentCursor.
        PSP2KeyInput.PushCurrentCursor();
        GameObject obj = Instantiate(MCSceneAssets.Load("Colosseum/UIColShop")) as GameObject;
        UIColTicketShop _panel = obj.GetComponent<UIColTicketShop>();
        _panel.Init(ColosseumOption);

        return _panel;
    }

    // パネル初期化
    private void Init(UIColosseumOption ColosseumOption)
    {
        m_ColosseumOption = ColosseumOption;
        if( m_ShopList == null ) {
        }
            // List buttons stay disabled until the open animation's DidOpen below enables them, so
            // nothing can be bought or closed mid-animation.
            m_ShopList.isBtnEnable = false;
            m_ShopList.DidBuy = ( ShopItemInfo obj ) => {
                BuyItem(obj);
            };

        m_CoinNum.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
        // Shows purchases left against a cap of 10, for example 3 bought shows 7; BuyItem enforces
        // the same cap.
        m_BuyLimit.text = (10 - GameMng.Inst.PlayerInfo.ColTicketPurchase).ToString();
        m_LimitWord.SetLavelWithScaling(Localization.Localize("COLOSSEUM_PLAYER_STATUS_03"));
        m_Action.Init();
        m_Action.DidOpen = () => {
            m_ShopList.isBtnEnable = true;
        };
        m_Action.DidClose = () => {
            Destroy(gameObject);
        };
        m_Action.Open();
        // Set here and cleared in OnDestroy, so it stays set for the whole life of the panel.
        PSP2KeyInput.IgnoreGetKeyButton = true;
    }

    public void onClickClose()
    {
        // Ignores the click before the open animation ends and after a close has begun, so
        // repeated clicks do not run Close and PopCurrentCursor again.
        if( !m_ShopList.isBtnEnable ) {
            return;
        }

        m_ShopList.isBtnEnable = false;
        m_Action.Close();
        PSP2KeyInput.PopCurrentCursor();
    }

    private void BuyItem( ShopItemInfo info )
    {
        // コインの所持数が足りない場合
        if( GameMng.Inst.PlayerInfo.Value.Coin < info.Price ) {
            Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( "SYSTEMPOP_UI_RECOVER_BUY_02", true, true, false);
            dialog.DidYes += () =>
            {
                ScenePay.GoToScenePay(null);
                dialog.Dispose();
            };
            dialog.DidNo += () =>
            {
                dialog.Dispose();
            };

        }else if(GameMng.Inst.PlayerInfo.Value.ColosseumTicket + info.Value > 5){

            Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_COLISEUM_SYSTEM_06", true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
        }else if(GameMng.Inst.PlayerInfo.ColTicketPurchase + info.Value > 10){
            Dialog_SystemOk dialog =  Dialog_SystemOk.Open("SYSTEMPOP_COLISEUM_SYSTEM_07", true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
        }else{
            // Chooses between the two confirmation message keys from the item's count.
            string id = LocalizeName.Quantity(info.Value, "SYSTEMPOP_COLISEUM_SYSTEM_08", "SYSTEMPOP_COLISEUM_SYSTEM_08_S", false);

            string message = Localization.Localize(id, info.Price,info.ProductName);
            Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open( message, false, true, false);
            dialog.DidYes += () =>
            {
                Buy(info, (success) => {
                    // The list and all three displays refresh on failure too; only the purchase
                    // count depends on success.
                    m_ShopList.UpdateState();
                    if(success == true){
                        GameMng.Inst.PlayerInfo.AddColTicketPurchase(info.Value);
                    }

                    m_CoinNum.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
                    m_ColosseumOption.setTicketNum(GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
                    m_BuyLimit.text = (10 - GameMng.Inst.PlayerInfo.ColTicketPurchase).ToString();
                });
                dialog.Dispose();
            };
            dialog.DidNo += () =>
            {
                dialog.Dispose();
            };
        }
    }

    public static void Buy(ShopItemInfo info, Action<bool> didEnd = null)
    {
        // On failure didEnd gets false at once; on success the OK dialog is shown first and didEnd
        // runs only after it is dismissed.
        ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume(info.ShopItemId, (success) => {

            if(success == false){
                if(didEnd != null) didEnd.Invoke(false);
            }else{
                DialogOk("SYSTEMPOP_COLISEUM_SYSTEM_05", () => {
                    if(didEnd != null) didEnd.Invoke(success);
                });
            }
        });
    }

    /// <summary>
    /// OKボタン付きのお知ら領域、閉じた後にdidCloseを呼ぶ
    /// </summary>
    /// <param name="message">表示メッセージ</param>
    /// <param name="didClose">閉じた後のコールバック</param>
    static private void DialogOk(string message,Action didClose = null)
    {
        Dialog_SystemOk dialog = Dialog_SystemOk.Open(message, true, true, true);


        dialog.DidOk += () =>
        {
            // The dialog is disposed before didClose runs.
            dialog.Dispose();
            if (didClose != null) didClose();
        };
    }

    private void OnDestroy()
    {
        if( DidClose != null ) {
            // DidClose is cleared right after firing, so a second call cannot run it again.
            DidClose();
        }
        DidClose = null;
        PSP2KeyInput.IgnoreGetKeyButton = false;

        Debug.Log("Colosseum Ticket Shop Destroy");
    }
}
