namespace ZALDENEX.Net
{
	/// <summary>REQ_API_DECK_GET_LIST (only the common fields)</summary>
	public class ReqApiDeckGetList : ReqApiBase
	{
	}
}
