/*
 * Posts one int, unique_card_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_REINCARNAT</summary>
	public class ReqApiCardReincarnat : ReqApiBase
	{
		public int unique_card_id;
	}
}
