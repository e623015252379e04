using System;
using System.Collections.Generic;

#if	UNITY_ANDROID
public class IABEventListener : UnityEngine.MonoBehaviour
{
	public static bool IsInventoryProccessing = false;

    public Action<IabSkuDetails[]> querySkuDetailsSucceededEvent;
    public Action<IabResult> querySkuDetailsFailedEvent;

    public Action<bool> queryInventoryConsumeSucceededEvent;
    public Action<IabResult> queryInventoryConsumeFailedEvent;

    public Action purchaseSucceededEvent;
    public Action purchaseFailedEvent;

    public Action didPurchaseRequest;

	public static void FinishedAllPendingTransaction(Action didEnd = null)
	{
		IABEventListener.SharedInstance.querySkuDetailsSucceededEvent = new Action<IabSkuDetails[]>((IabSkuDetails[] obj) => {
			foreach (var item in obj)
			{
			}
			IABEventListener.SharedInstance.UnregistQuerySkuDetailsEvent();
				if (didEnd != null)
				{
					didEnd();
				}
		});
		IABEventListener.SharedInstance.querySkuDetailsFailedEvent = new Action<IabResult>((IabResult result) => {
				if (didEnd != null)
				{
					didEnd();
				}
		});
		IABEventListener.SharedInstance.RegistQuerySkuDetailsEvent();
		IABPlugin.queryDetails(Purchase_Android.GetIDArray());
	}

	public static IABEventListener SharedInstance { get; private set; }
	public static bool IsCanPayment { get; private set; }

    #region Regist And Unregist

    private void RegistQueryInventoryEvent()
    {
        IABReceiver.queryInventorySucceededEvent += queryInventorySucceeded;
        IABReceiver.queryInventoryFailedEvent += queryInventoryFailed;
    }

    private void UnregistQueryInventoryEvent()
    {
        IABReceiver.queryInventorySucceededEvent -= queryInventorySucceeded;
        IABReceiver.queryInventoryFailedEvent -= queryInventoryFailed;

        this.queryInventoryConsumeSucceededEvent = null;
        this.queryInventoryConsumeFailedEvent = null;
    }

    public void RegistQuerySkuDetailsEvent()
    {
        IABReceiver.queryDetailsSucceededEvent += querySkuDetailsSucceeded;
        IABReceiver.queryDetailsFailedEvent += querySkuDetailsFailed;
    }

    public void UnregistQuerySkuDetailsEvent()
    {
        IABReceiver.queryDetailsSucceededEvent -= querySkuDetailsSucceeded;
        IABReceiver.queryDetailsFailedEvent -= querySkuDetailsFailed;

        this.querySkuDetailsSucceededEvent = null;
        this.querySkuDetailsFailedEvent = null;
    }
    #endregion

    void Awake()
    {
        IABEventListener.SharedInstance = this;
    }

	// Use this for initialization
	void Start ()
    {
		IABReceiver.billingSupportedEvent += billingSupportedEvent;
		IABPlugin.init ();
	}

	void OnApplicationPause(bool pause)
	{
	}

	void OnApplicationQuit()
	{
		IABPlugin.unbindService ();
	}

	void OnEnable()
	{
		RegistPurchaseEvent ();
	}

	void OnDisable()
	{
		UnregistPurchaseEvent ();
	}

    private bool isRegistEvent = false;

    private void RegistPurchaseEvent()
    {
        if (isRegistEvent == true) return;
        isRegistEvent = true;
        IABReceiver.purchaseSucceededEvent += purchaseSucceeded;
        IABReceiver.purchaseFailedEvent += purchaseFailed;

        IABReceiver.consumePurchaseSucceededEvent += consumePurchaseSucceeded;
        IABReceiver.consumePurchaseFailedEvent += consumePurchaseFailed;
    }

    private void UnregistPurchaseEvent()
    {
        if (isRegistEvent == false) return;
        isRegistEvent = false;
        IABReceiver.purchaseSucceededEvent -= purchaseSucceeded;
        IABReceiver.purchaseFailedEvent -= purchaseFailed;

        IABReceiver.consumePurchaseSucceededEvent -= consumePurchaseSucceeded;
        IABReceiver.consumePurchaseFailedEvent -= consumePurchaseFailed;
    }

	#region IabReceiver Events
	private void billingSupportedEvent(bool flag)
	{
        IABEventListener.IsCanPayment = flag;
	}

    private IabSkuDetails[] m_IabSkuDetail;

	private void querySkuDetailsSucceeded(IabSkuDetails[] skuDetails)
	{
        this.m_IabSkuDetail = skuDetails;

        this.queryInventoryConsumeSucceededEvent = (isError) => {

            this.UnregistQueryInventoryEvent();

            if(isError)
            {
                this.querySkuDetailsFailed(new IabResult(6, string.Empty));
            }
            else
            {
                if (this.querySkuDetailsSucceededEvent != null)
                {
                    this.querySkuDetailsSucceededEvent(skuDetails);
                }
            }
        };

        this.queryInventoryConsumeFailedEvent = (result) =>{
            this.UnregistQueryInventoryEvent();
            this.querySkuDetailsFailed(result);
        };

        this.RegistQueryInventoryEvent();

        var tObjArray = new List<string>();

        foreach(var item in skuDetails)
        {
            tObjArray.Add(item.Sku);
        }
        IABPlugin.queryInventory(tObjArray.ToArray());
    }

    private void querySkuDetailsFailed(IabResult failedResult)
    {
        if(this.querySkuDetailsFailedEvent != null)
        {
            this.querySkuDetailsFailedEvent(failedResult);
        }
	}

    private void queryInventorySucceeded(IabPurchase[] purchases)
    {
        this.StartInventoryToConsume(purchases, (isError) => {
            this.queryInventoryConsumeSucceededEvent(isError);
        });
    }

    #region QueryInventory Consume

    private void StartInventoryToConsume(IabPurchase[] purchases, Action<bool> didEnd)
    {
        if (purchases.Length > 0)
        {
            IABReceiver.consumePurchaseSucceededEvent -= consumePurchaseSucceeded;
            IABReceiver.consumePurchaseFailedEvent -= consumePurchaseFailed;

            foreach (var purchase in purchases)
            {
                if (purchase.PurchaseState == IabPurchase.PurchaseStateKind.Purchased)
                {
                    this.GetItemTemplateID(purchase, (itemTemplateID, price, priceStr, currencyCode) =>
                    {
                        if (itemTemplateID < 0)
                        {
                            return;
                        }
                        ZALDENEX.Net.ReqApiCoinPurchaseGoogleplay request = this.ReqPaymentEnd(itemTemplateID, purchase.OriginalJson, purchase.Signature, price);
                        request.ConnectToServer((res) =>
                        {
                            if (res.IsError)
                            {
                                if (res.IsServerError && res.ResultCode == ZALDENEX.Net.ServerResultCode.ERR_PURCHASE_EXISTS)
                                {
                                    IABPlugin.consumeProduct(purchase.ProductId);
                                }
                            }
                            else
                            {
                                IABPlugin.consumeProduct(purchase.ProductId);
                                AdXCtrl.Sale(priceStr, currencyCode);
                            }
                        });
                    });
                }
                else
                {
                    IABPlugin.consumeProduct(purchase.ProductId);
                }
            }

            IABReceiver.consumePurchaseSucceededEvent += consumePurchaseSucceeded;
            IABReceiver.consumePurchaseFailedEvent += consumePurchaseFailed;
        }
        didEnd(false);
    }

    #endregion

    private void RequestConsumeProduct(IabPurchase purchase,Action<ZALDENEX.Net.NetResponse> didEnd)
    {
        this.GetItemTemplateID(purchase, (itemTemplateID, price, priceStr, currencyCode) =>
        {
            if (itemTemplateID < 0)
            {
                return;
            }
            ZALDENEX.Net.ReqApiCoinPurchaseGoogleplay request = this.ReqPaymentEnd(itemTemplateID, purchase.OriginalJson, purchase.Signature, price);
            request.ConnectToServer((res) =>
            {
                didEnd(res);
                if(!res.IsError)
                {
                    AdXCtrl.Sale(priceStr, currencyCode);
                }

            });
        });

    }

    private void GetItemTemplateID(IabPurchase purchase,Action<int,int,string, string> didEnd)
    {
        var shopListAry = ZALDENEXApp.SharedInstance.ParamManager.GetTmAndroidShopListListAry();
        var shopData = Array.Find<ZALDENEX.Net.Tm_android_shop_list_list>(shopListAry, (i) => {
			return PurchaseBase.GetProductID (i.android_id) == purchase.ProductId;
        });

        var price = -1;
        var priceStr = string.Empty;
        var currencyCode = string.Empty;
        foreach(var item in m_IabSkuDetail)
        {
            if(item.Sku == PurchaseBase.GetProductID(shopData.android_id))
            {
                int.TryParse(item.PriceValue_, out price);
                priceStr = item.PriceValue_;
                currencyCode = item.CurrencyCode;
                break;
            }
        }
        didEnd(shopData.item_template_id, price,priceStr, currencyCode);
    }

    private ZALDENEX.Net.ReqApiCoinPurchaseGoogleplay ReqPaymentEnd(int itemTemplateID, string signedData, string signature,int price)
    {
        var request = ZALDENEX.Net.NetCommand.REQ_API_COIN_PURCHASE_GOOGLEPLAY.ToRequest() as ZALDENEX.Net.ReqApiCoinPurchaseGoogleplay;
        request.item_template_id = itemTemplateID;
        request.quantity = 1;
        request.receipt = UnityEngine.WWW.EscapeURL(signedData);
        request.signature = UnityEngine.WWW.EscapeURL(signature);
        request.unitprice = price;
        return request;
    }

    private void queryInventoryFailed(IabResult result)
    {
        if(this.queryInventoryConsumeFailedEvent != null)
        {
            this.queryInventoryConsumeFailedEvent(result);
        }
    }

    private void purchaseSucceeded(IabPurchase purchase)
    {
        this.SendReceiptToServer(purchase);
    }
    #region NetConnect
    private void SendReceiptToServer(IabPurchase purchase)
    {
        string signedData = purchase.OriginalJson;
        string signature = purchase.Signature;

        if (string.IsNullOrEmpty(purchase.ProductId))
        {
            DidConnectCommonProc();
            return;
        }

        if (purchase.PurchaseState == IabPurchase.PurchaseStateKind.Purchased)
        {
            this.GetItemTemplateID(purchase, (itemTemplateID, price, priceStr, currencyCode) =>
            {
                if (itemTemplateID < 0)
                {
                    return;
                }
                ZALDENEX.Net.ReqApiCoinPurchaseGoogleplay request = this.ReqPaymentEnd(itemTemplateID, signedData, signature, price);
                request.ConnectToServer((res) =>
                {
                    if (res.IsError)
                    {
                        if (res.ResultCode == ZALDENEX.Net.ServerResultCode.ERR_PURCHASE_EXISTS)
                        {
                            IABPlugin.consumeProduct(purchase.ProductId);
                        }
                        DidConnectCommonProc();
                    }
                    else
                    {
                        IABPlugin.consumeProduct(purchase.ProductId);
                        AdXCtrl.Sale(priceStr, currencyCode);
                    }
                });
            });
        }
        else
        {
            IABPlugin.consumeProduct(purchase.ProductId);
        }
    }
    #endregion

    #region IAP Consume
    private void purchaseFailed(IabResult result)
    {
        DidConnectCommonProc();

        var msgKey = result.Response == -1005 ? "IAB_PURCHASE_CANCEL" : "IAB_PURCHASE_FAILED";
        var message = Localization.instance[msgKey];
        var wnd = Dialog_SystemOk.Open(message, true, true, true);
        wnd.DidOk += () => {
            wnd.Dispose();
            if (this.purchaseFailedEvent != null)
            {
                this.purchaseFailedEvent();
            }
            this.purchaseFailedEvent = null;
        };
    }

    private void consumePurchaseSucceeded(IabPurchase purchase)
    {
        this.DidConnectCommonProc();
        var wnd = Dialog_SystemOk.Open(string.Format(Localization.instance["IAP_SUCCESS"]), true, true, true);
        wnd.DidOk += () => {
            wnd.Dispose();
            if (this.purchaseSucceededEvent != null)
            {
                this.purchaseSucceededEvent();
            }
            this.purchaseSucceededEvent = null;
        };
    }

    private void consumePurchaseFailed(IabResult result)
    {
        DidConnectCommonProc();
        var wnd = Dialog_SystemOk.Open(Localization.instance["IAB_CONSUME_FAILED"], true, true, true);
        wnd.DidOk += () => {
            wnd.Dispose();
            if (this.purchaseFailedEvent != null)
            {
                this.purchaseFailedEvent();
            }
            this.purchaseFailedEvent = null;
        };
    }

    #endregion
    #endregion

    #region NetConnect

    private void WillConnectCommonProc()
    {

    }

    private void DidConnectCommonProc()
    {
        if (this.didPurchaseRequest != null)
        {
            this.didPurchaseRequest();
        }
    }

    #endregion
}

public class StoreKitEventListener : UnityEngine.MonoBehaviour
{
	public static void FinishedAllPendingTransaction(Action didEnd = null)
	{
	}
}
#endif
