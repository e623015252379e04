namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COIN_GET_DEPOSIT_LIST (only the common fields)</summary>
	public class ReqApiCoinGetDepositList : ReqApiBase
	{
	}
}
