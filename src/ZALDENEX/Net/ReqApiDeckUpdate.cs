namespace ZALDENEX.Net
{
	/// <summary>REQ_API_DECK_UPDATE: the deck of deck_type gets the listed cards in slot order (-1 is an empty slot).</summary>
	public class ReqApiDeckUpdate : ReqApiBase
	{
		public int deck_type;
		public int[] card_list;
	}
}
