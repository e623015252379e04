namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_SELL: the listed cards are sold for money.</summary>
	public class ReqApiCardSell : ReqApiBase
	{
		public int[] card_list;
	}
}
