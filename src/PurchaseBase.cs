using UnityEngine;

/// <summary>
/// Base of the store purchase components. Product ids of the store rows are turned into store
/// SKUs here, so the query, the list and the receipt lookup all compare the same string.
/// </summary>
public class PurchaseBase : MonoBehaviour
{
	/// <summary>
	/// Google Play product ids are lower case with no surrounding blanks; a missing id gives an
	/// empty SKU, which the list treats as "no product".
	/// </summary>
	public static string GetProductID( string storeId )
	{
		if( storeId == null ) return string.Empty;
		return storeId.Trim().ToLowerInvariant();
	}
}
