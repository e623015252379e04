namespace ZALDENEX.Net
{
	/// <summary>REQ_API_FRIEND_CONSUME_POINT (only the common fields)</summary>
	public class ReqApiFriendConsumePoint : ReqApiBase
	{
	}
}
