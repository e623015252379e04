/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MISSION_ENTER: ミッションに入る(今いるマスと次のマスが返る)</summary>
	public class ReqApiMissionEnter : ReqApiBase
	{
		public int quest_template_id;
	}
}
