// Stand-in for the Android in-app billing plug-in (IAB): one purchase as the store reports it.
public class IabPurchase
{
	public enum PurchaseStateKind
	{
		Purchased = 0,
	}

	public IabPurchase( string productId, PurchaseStateKind purchaseState, string originalJson, string signature )
	{
		ProductId = productId;
		PurchaseState = purchaseState;
		OriginalJson = originalJson;
		Signature = signature;
	}

	public string ProductId { get; private set; }

	public PurchaseStateKind PurchaseState { get; private set; }

	/// <summary>The purchase data as JSON, which the receipt check sends to the server.</summary>
	public string OriginalJson { get; private set; }

	public string Signature { get; private set; }
}
