/*
 * Posts one int, present_index, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_PRESENT_GET_INFO</summary>
	public class ReqApiPresentGetInfo : ReqApiBase
	{
		public int present_index;
	}
}
