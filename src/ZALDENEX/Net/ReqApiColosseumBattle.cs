/*
 * Posts colosseum_id, league_index and session_index as ints beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_COLOSSEUM_BATTLE</summary>
	public class ReqApiColosseumBattle : ReqApiBase
	{
		public int colosseum_id;
		public int league_index;
		public int session_index;
	}
}
