// Stand-in for the Android in-app billing plug-in (IAB): one product's store listing.
public class IabSkuDetails
{
	public IabSkuDetails( string sku, string priceValue, string currencyCode )
	{
		Sku = sku;
		PriceValue_ = priceValue;
		CurrencyCode = currencyCode;
	}

	public string Sku { get; private set; }

	/// <summary>The price as a number in text.</summary>
	public string PriceValue_ { get; private set; }

	public string CurrencyCode { get; private set; }
}
