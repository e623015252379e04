/*
 * Posts item_index, use_num, unique_card_id and status as ints beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_ITEM_CONSUME_GEM_PARAM</summary>
	public class ReqApiItemConsumeGemParam : ReqApiBase
	{
		public int item_index;
		public int use_num;
		public int unique_card_id;
		public int status;
	}
}
