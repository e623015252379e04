/*
 * Posts unique_card_id, the int array ability_index_list, use_item_flg and item_index beside the
 * common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_ABILITY_RESET</summary>
	public class ReqApiCardAbilityReset : ReqApiBase
	{
		public int unique_card_id;
		public int[] ability_index_list;
		public int use_item_flg;
		public int item_index;
	}
}
