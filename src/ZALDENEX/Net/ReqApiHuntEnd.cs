/*
 * Posts seven int fields, such as stage_index, hunt_time, the three template ids and the two
 * counts, and seven int arrays, such as killed_list, beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_HUNT_END</summary>
	public class ReqApiHuntEnd : ReqApiBase
	{
		public int stage_index;
		public int[] card_index_list;
		public int[] casino_drum_list;
		public int[] relief_list;
		public int hunt_time;
		public int quest_template_id;
		public int campaign_template_id;
		public int campaign_quest_template_id;
		public int[] killed_list;
		public int[] bonus_list;
		public int[] break_list;
		public int[] gimmick_list;
		public int damage_count;
		public int miss_shot_count;
	}
}
