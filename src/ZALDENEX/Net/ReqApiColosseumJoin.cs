/*
 * Posts colosseum_id and league_index as ints beside the common account fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COLOSSEUM_JOIN</summary>
	public class ReqApiColosseumJoin : ReqApiBase
	{
		public int colosseum_id;
		public int league_index;
	}
}
