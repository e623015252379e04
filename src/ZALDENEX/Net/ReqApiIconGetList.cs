namespace ZALDENEX.Net
{
	/// <summary>REQ_API_ICON_GET_LIST (only the common fields)</summary>
	public class ReqApiIconGetList : ReqApiBase
	{
	}
}
