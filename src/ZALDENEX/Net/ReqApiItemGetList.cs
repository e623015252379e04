namespace ZALDENEX.Net
{
	/// <summary>REQ_API_ITEM_GET_LIST (only the common fields)</summary>
	public class ReqApiItemGetList : ReqApiBase
	{
	}
}
