/*
 * Shows store product details for the shop-list entries marked for display, and starts a purchase
 * when one is picked. Init keeps the screen and callbacks, wires the shared listener's handlers to
 * this object and queries details for the entries' IDs. A good query fills the screen's list in
 * server priority order. An empty result or a failed query shows a dialog, then runs the cancel
 * callback. During a purchase the loading overlay stays locked until success or failure arrives.
 */
using System;
using ZALDENEX.Net;
using System.Collections.Generic;
using MeldavelMC.Unity.IO;

public class Purchase_Android : PurchaseBase
{
	private Screen_Pay m_Screen;
	private Action m_DidFinishedPurchase;
	private Action m_DidCancel;
	
	public Purchase_Android ()
	{
	}

	public void Init (Screen_Pay screenPay, Action didFinishedPurchase = null, Action didCancel = null)
	{
		m_Screen = screenPay;
		m_DidFinishedPurchase = didFinishedPurchase;
		m_DidCancel = didCancel;
		
		InitialConnect ();
	}

	private void WillConnect ()
	{
		View_NowLoading.SharedInstance.IsVisibleLock = true;
	}

	private void DidConnect ()
	{
		View_NowLoading.SharedInstance.ForceVisibleOff ();
	}

	private void InitialConnect ()
	{
		// 確認
		QuerySkuDetails ();
	}

	/// <summary>
	/// Keeps only entries with draw_flag above zero, in the order the parameter manager returns
	/// them; flags 1, 0, 2 keep the first and third entries.
	/// </summary>
	public static Tm_android_shop_list_list[] GetGoogleInfoList ()
	{
		Tm_android_shop_list_list[] all_list = ZALDENEXApp.SharedInstance.ParamManager.GetTmAndroidShopListListAry ();
		Tm_android_shop_list_list[] list = Array.FindAll (all_list,
		                                                     i => i.draw_flag > 0);

		return list;
	}

	public static string[] GetIDArray ()
	{
		Tm_android_shop_list_list[] list = GetGoogleInfoList ();

		List<string> idList = new List<string> ();

		foreach (Tm_android_shop_list_list info in list) {
			idList.Add (GetProductID (info.android_id));
		}
		
		return idList.ToArray ();
	}

	/// <summary>
	/// The handlers are assigned before queryDetails is called, so they are in place for its reply;
	/// assigning with = replaces whatever was set on the shared listener before.
	/// </summary>
	private void QuerySkuDetails ()
	{
		string[] idAry = GetIDArray ();

		// イベント登録
		IABEventListener.SharedInstance.purchaseSucceededEvent = DidFinishedPurchase;
		IABEventListener.SharedInstance.purchaseFailedEvent = DidCancelled;
		
		IABEventListener.SharedInstance.didPurchaseRequest = DidConnect;
		IABEventListener.SharedInstance.querySkuDetailsSucceededEvent = DispDialog;
		IABEventListener.SharedInstance.querySkuDetailsFailedEvent = QuerySkuDetailFailed;

		IABEventListener.SharedInstance.RegistQuerySkuDetailsEvent ();
		IABPlugin.queryDetails (idAry);
	}

	private void DidFinishedPurchase ()
	{
		DidConnect ();
		
		if (m_DidFinishedPurchase != null) {
			m_DidFinishedPurchase ();
		}
	}
	
	private void DidCancelled ()
	{
		DidConnect ();
		DidCancelledDialog ();
	}

	private void DidCancelledDialog ()
	{
		// 購入をキャンセルした
		if (m_DidCancel != null) {
			m_DidCancel ();
		}
	}

	/// <summary>
	/// Runs on a successful query. Products are shown only if at least one matched entry has a
	/// non-empty SKU; otherwise the empty-list dialog runs instead.
	/// </summary>
	private void DispDialog (IabSkuDetails[] skuDetails)
	{
		// イベント登録解除
		IABEventListener.SharedInstance.UnregistQuerySkuDetailsEvent ();

		// サーバー情報と照らし合わせて、保持してる順番に並び直す。
		Tm_android_shop_list_list[] infoArray = GetGoogleInfoList ();
		List<IabSkuDetails> productInfoList = CreateSortedProductInfoList (infoArray, skuDetails);

		if (productInfoList.Count <= 0 || IsEmptyProductInfoList (productInfoList)) {
			SkuDetailArrayRequestEmpty ();
			return;
		}

		// 表示用のリスト作成
		m_Screen.CreateList (productInfoList, RequestPurchaseGoogleStore, DidCancelledDialog);

		// 表示し終わったら消してOK
		DidConnect ();
	}

	/// <summary>
	/// Joins server entries to store details by product ID: each entry takes the first detail whose
	/// Sku equals its ID. Entries or details without a partner are dropped. The pairs are sorted
	/// ascending by view_priority, so priorities 3, 1, 2 come out as 1, 2, 3, and only the details
	/// are returned.
	/// </summary>
	private List<IabSkuDetails> CreateSortedProductInfoList (Tm_android_shop_list_list[] infoArray, IabSkuDetails[] skuDetails)
	{
		List<ProductInfoEx> productInfoList = new List<ProductInfoEx>();
		// サーバー情報から商品IDを取得
		foreach (Tm_android_shop_list_list info in infoArray) {
			// キーが一致するものがあるか
			foreach (IabSkuDetails detail in skuDetails) {
				if (string.Compare (GetProductID (info.android_id), detail.Sku) == 0) {
					productInfoList.Add (new ProductInfoEx (info, detail));
					break;
				}
			}
		}

		// サーバーの優先順位に則ってソート
		productInfoList.Sort (delegate (ProductInfoEx a, ProductInfoEx b) {
			return a.ShopInfo.view_priority - b.ShopInfo.view_priority;
		});

		// 再構築する
		List<IabSkuDetails> sortedList = new List<IabSkuDetails> ();

		foreach (ProductInfoEx info in productInfoList) {
			sortedList.Add (info.SkuDetail);
		}

		return sortedList;
	}

	/// <summary>
	/// Returns true only when every detail has a null or empty Sku; an empty list also returns
	/// true.
	/// </summary>
	private bool IsEmptyProductInfoList (List<IabSkuDetails> productInfoList)
	{
		// 1つでも商品IDが入っていた場合は、そのままにしておく。
		foreach (IabSkuDetails detail in productInfoList) {
			if (!string.IsNullOrEmpty (detail.Sku)) {
				return false;
			}
		}

		return true;
	}

	private void SkuDetailArrayRequestEmpty ()
	{
		DidConnect ();
		
		Dialog_SystemOk dialog = Dialog_SystemOk.Open (Localization.instance ["IAP_PRODUCT_LIST_EMPTY"], true, true, true);
		dialog.DidOk += () => {
			dialog.Dispose ();
			DidCancelledDialog ();
		};
	}
	
	private void QuerySkuDetailFailed (IabResult failedResult)
	{
		DidConnect ();
		
		// イベント登録解除
		IABEventListener.SharedInstance.UnregistQuerySkuDetailsEvent ();
		
		Dialog_SystemOk dialog = Dialog_SystemOk.Open (Localization.instance ["IAP_PRODUCT_LIST_GET_FAILED"], true, true, true);
		dialog.DidOk += () => {
			dialog.Dispose ();
			DidCancelledDialog ();
		};
	}
	
	/// <summary>
	/// Called by the list items built in DispDialog; the overlay stays locked until
	/// DidFinishedPurchase or DidCancelled fires.
	/// </summary>
	private void RequestPurchaseGoogleStore (IabSkuDetails sku)
	{
		WillConnect ();
		
		// 開発者ペイロード用に取得
		string developerPayload = CreateDeveloperPayload ();
		
		IABPlugin.purchaseProduct (sku.Sku, developerPayload);
	}

	/// <summary>
	/// Hashes the player ID followed directly by the server time: ID 1234 and time 5678 hash the
	/// string "12345678".
	/// </summary>
	private string CreateDeveloperPayload ()
	{
		int id = GameMng.Inst.PlayerInfo.PlayerID;
		ulong timer = ZALDENEXNetManager.SharedInstance.ServerTime;
		string developerPayload = MCEncryptHelper.ToHashKey (string.Format ("{0}{1}", id, timer));

		return developerPayload;
	}
}
