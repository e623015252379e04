/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MISSION_STEP: 1歩進む(HPを払い、経験値などの結果が返る)</summary>
	public class ReqApiMissionStep : ReqApiBase
	{
		public int quest_template_id;
	}
}
