// Stand-in for the Android in-app billing plug-in (IAB): the receiver object whose static events report the store's answers, one frame after the call.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IABReceiver : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<IabSkuDetails[]> queryDetailsSucceededEvent;
	public static event Action<IabResult> queryDetailsFailedEvent;
	public static event Action<IabPurchase[]> queryInventorySucceededEvent;
	public static event Action<IabResult> queryInventoryFailedEvent;
	public static event Action<IabPurchase> purchaseSucceededEvent;
	public static event Action<IabResult> purchaseFailedEvent;
	public static event Action<IabPurchase> consumePurchaseSucceededEvent;
	public static event Action<IabResult> consumePurchaseFailedEvent;

	private static IABReceiver ms_Inst;
	private static Queue<Action> ms_Queue = new Queue<Action>();

	/// <summary>
	/// Queues an answer; the receiver (created on first use, kept across levels) raises it in its
	/// next Update, as the device's messages arrive on a later frame.
	/// </summary>
	private static void Post( Action answer )
	{
		if( ms_Inst == null ) {
			GameObject go = new GameObject( "IABReceiver" );
			DontDestroyOnLoad( go );
			ms_Inst = go.AddComponent<IABReceiver>();
		}
		ms_Queue.Enqueue( answer );
	}

	private void Update()
	{
		// Only what was queued before this frame; answers to calls made by the handlers wait a frame.
		for( int n = ms_Queue.Count; n > 0; n-- ) {
			ms_Queue.Dequeue()();
		}
	}

	internal static void PostBillingSupported( bool supported )
	{
		Post( () => { if( billingSupportedEvent != null ) billingSupportedEvent( supported ); } );
	}

	internal static void PostQueryDetails( IabSkuDetails[] details, IabResult failure )
	{
		Post( () => {
			if( failure != null ) { if( queryDetailsFailedEvent != null ) queryDetailsFailedEvent( failure ); }
			else if( queryDetailsSucceededEvent != null ) queryDetailsSucceededEvent( details );
		} );
	}

	internal static void PostQueryInventory( IabPurchase[] purchases, IabResult failure )
	{
		Post( () => {
			if( failure != null ) { if( queryInventoryFailedEvent != null ) queryInventoryFailedEvent( failure ); }
			else if( queryInventorySucceededEvent != null ) queryInventorySucceededEvent( purchases );
		} );
	}

	internal static void PostPurchase( IabPurchase purchase, IabResult failure )
	{
		Post( () => {
			if( failure != null ) { if( purchaseFailedEvent != null ) purchaseFailedEvent( failure ); }
			else if( purchaseSucceededEvent != null ) purchaseSucceededEvent( purchase );
		} );
	}

	internal static void PostConsume( IabPurchase purchase, IabResult failure )
	{
		Post( () => {
			if( failure != null ) { if( consumePurchaseFailedEvent != null ) consumePurchaseFailedEvent( failure ); }
			else if( consumePurchaseSucceededEvent != null ) consumePurchaseSucceededEvent( purchase );
		} );
	}
}
