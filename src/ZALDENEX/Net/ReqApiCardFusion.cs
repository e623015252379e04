namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_FUSION: the base card takes the sacrifices' experience; the sacrifices are consumed.</summary>
	public class ReqApiCardFusion : ReqApiBase
	{
		public int unique_card_id;
		public int[] sacrifice_card_list;
	}
}
