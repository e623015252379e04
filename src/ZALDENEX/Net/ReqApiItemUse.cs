/*
 * Posts item_index and use_num as ints beside the common account fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_ITEM_USE</summary>
	public class ReqApiItemUse : ReqApiBase
	{
		public int item_index;
		public int use_num;
	}
}
