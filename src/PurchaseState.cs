/// <summary>
/// Outcome of a purchase: failed, cancelled or successful, numbered from zero.
/// </summary>
public enum PurchaseState
{
	Failed,
	Cancelled,
	Success
}
