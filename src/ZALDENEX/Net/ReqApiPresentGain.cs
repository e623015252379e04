/*
 * Posts one int array, present_index_list, beside the common account fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PRESENT_GAIN</summary>
	public class ReqApiPresentGain : ReqApiBase
	{
		public int[] present_index_list;
	}
}
