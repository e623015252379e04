namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_GET_LIST (only the common fields)</summary>
	public class ReqApiCardGetList : ReqApiBase
	{
	}
}
