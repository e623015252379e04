/*
 * Posts one int array, equip_index_list, beside the common account fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_EQUIP_DISPOSE</summary>
	public class ReqApiEquipDispose : ReqApiBase
	{
		public int[] equip_index_list;
	}
}
