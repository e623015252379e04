namespace ZALDENEX.Net
{
	/// <summary>REQ_API_HUNT_GET_LIST (only the common fields)</summary>
	public class ReqApiHuntGetList : ReqApiBase
	{
	}
}
