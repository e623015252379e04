/*
 * Posts one int, is_update, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COLOSSEUM_GET</summary>
	public class ReqApiColosseumGet : ReqApiBase
	{
		public int is_update;
	}
}
