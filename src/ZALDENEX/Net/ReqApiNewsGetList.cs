namespace ZALDENEX.Net
{
	/// <summary>REQ_API_NEWS_GET_LIST (only the common fields)</summary>
	public class ReqApiNewsGetList : ReqApiBase
	{
	}
}
