namespace ZALDENEX.Net
{
	/// <summary>REQ_API_CARD_SCRAP: the listed cards are scrapped (absorbed) for their rewards.</summary>
	public class ReqApiCardScrap : ReqApiBase
	{
		public int[] card_list;
	}
}
