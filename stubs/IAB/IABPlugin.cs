// Stand-in for the Android in-app billing plug-in (IAB): a store where billing is supported, nothing is owned and every purchase ends cancelled (unpaid), unless a test's own call pays for the next one.
using System;
using System.Collections.Generic;

public class IABPlugin
{
	// Google Play billing response codes.
	private const int BILLING_UNAVAILABLE = 3;
	private const int ITEM_ALREADY_OWNED = 7;
	private const int ITEM_NOT_OWNED = 8;
	private const int USER_CANCELLED = -1005;

	private static bool ms_Bound;
	private static bool ms_NextPurchasePaid;
	private static int ms_OrderNo;
	private static Dictionary<string, IabPurchase> ms_Owned = new Dictionary<string, IabPurchase>();

	/// <summary>
	/// Test hook: only a test calls this. When paid is true the next purchaseProduct succeeds
	/// (once); by default every purchase is cancelled by the user.
	/// </summary>
	public static void TestSetNextPurchasePaid( bool paid )
	{
		ms_NextPurchasePaid = paid;
	}

	public static void init()
	{
		ms_Bound = true;
		IABReceiver.PostBillingSupported( true );
	}

	public static void unbindService()
	{
		ms_Bound = false;
	}

	/// <summary>
	/// Every sku asked is listed. The stand-in store has no price list: each price is "0" with no
	/// currency.
	/// </summary>
	public static void queryDetails( string[] skus )
	{
		List<IabSkuDetails> details = new List<IabSkuDetails>();
		foreach( string sku in skus ) {
			details.Add( new IabSkuDetails( sku, "0", string.Empty ) );
		}
		IABReceiver.PostQueryDetails( details.ToArray(), Unbound() );
	}

	/// <summary>Owned purchases among the skus asked: only a paid, not yet consumed one.</summary>
	public static void queryInventory( string[] skus )
	{
		List<IabPurchase> owned = new List<IabPurchase>();
		foreach( string sku in skus ) {
			if( ms_Owned.ContainsKey( sku ) ) {
				owned.Add( ms_Owned[sku] );
			}
		}
		IABReceiver.PostQueryInventory( owned.ToArray(), Unbound() );
	}

	public static void purchaseProduct( string sku, string developerPayload )
	{
		IabResult failure = Unbound();
		if( failure == null && ms_Owned.ContainsKey( sku ) ) {
			failure = new IabResult( ITEM_ALREADY_OWNED, "Item Already Owned" );
		}
		if( failure == null && !ms_NextPurchasePaid ) {
			failure = new IabResult( USER_CANCELLED, "User canceled." );
		}
		if( failure != null ) {
			IABReceiver.PostPurchase( null, failure );
			return;
		}

		ms_NextPurchasePaid = false;
		ms_OrderNo++;
		string json = string.Format( "{{\"orderId\":\"TEST.{0}\",\"productId\":\"{1}\",\"purchaseTime\":{2},\"purchaseState\":0,\"developerPayload\":\"{3}\",\"purchaseToken\":\"{4}\"}}",
			ms_OrderNo, sku, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), developerPayload, Guid.NewGuid().ToString( "N" ) );
		// The stand-in store holds no Google key: its signature is a digest of the purchase data.
		string signature = Convert.ToBase64String( System.Security.Cryptography.SHA256.HashData( System.Text.Encoding.UTF8.GetBytes( json ) ) );
		IabPurchase purchase = new IabPurchase( sku, IabPurchase.PurchaseStateKind.Purchased, json, signature );
		ms_Owned[sku] = purchase;
		IABReceiver.PostPurchase( purchase, null );
	}

	public static void consumeProduct( string sku )
	{
		IabPurchase purchase;
		if( ms_Owned.TryGetValue( sku, out purchase ) ) {
			ms_Owned.Remove( sku );
			IABReceiver.PostConsume( purchase, null );
		} else {
			IABReceiver.PostConsume( null, new IabResult( ITEM_NOT_OWNED, "Item not owned" ) );
		}
	}

	private static IabResult Unbound()
	{
		return ms_Bound ? null : new IabResult( BILLING_UNAVAILABLE, "Billing service unavailable" );
	}
}
