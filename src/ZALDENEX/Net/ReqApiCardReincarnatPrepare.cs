/*
 * Posts unique_card_id and the int array sacrifice_card_list beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_REINCARNAT_PREPARE</summary>
	public class ReqApiCardReincarnatPrepare : ReqApiBase
	{
		public int unique_card_id;
		public int[] sacrifice_card_list;
	}
}
