namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_SEARCH_RECOMMENDED (only the common fields)</summary>
	public class ReqApiFriendSearchRecommended : ReqApiBase
	{
	}
}
