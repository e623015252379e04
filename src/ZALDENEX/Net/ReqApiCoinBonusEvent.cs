namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COIN_BONUS_EVENT (only the common fields)</summary>
	public class ReqApiCoinBonusEvent : ReqApiBase
	{
	}
}
