namespace ZALDENEX.Net
{
	/// <summary>REQ_API_EQUIP_GET_LIST (only the common fields)</summary>
	public class ReqApiEquipGetList : ReqApiBase
	{
	}
}
