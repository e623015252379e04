namespace ZALDENEX.Net
{
	/// <summary>REQ_API_RECENT_GET_LIST (only the common fields)</summary>
	public class ReqApiRecentGetList : ReqApiBase
	{
	}
}
