/*
 * Posts colosseum_id, league_index and page_index as ints beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COLOSSEUM_RANKING</summary>
	public class ReqApiColosseumRanking : ReqApiBase
	{
		public int colosseum_id;
		public int league_index;
		public int page_index;
	}
}
