/*
 * Posts hunt_template_id, hunt_type and item_index as ints beside the common fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_HUNT_START</summary>
	public class ReqApiHuntStart : ReqApiBase
	{
		public int hunt_template_id;
		public int hunt_type;
		public int item_index;
	}
}
