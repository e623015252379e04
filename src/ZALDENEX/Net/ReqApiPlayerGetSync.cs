namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PLAYER_GET_SYNC (only the common fields)</summary>
	public class ReqApiPlayerGetSync : ReqApiBase
	{
	}
}
