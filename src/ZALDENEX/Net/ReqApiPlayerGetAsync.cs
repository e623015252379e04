namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PLAYER_GET_ASYNC (only the common fields)</summary>
	public class ReqApiPlayerGetAsync : ReqApiBase
	{
	}
}
