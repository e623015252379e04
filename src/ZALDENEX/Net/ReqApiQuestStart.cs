/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_QUEST_START: クエストに挑戦する</summary>
	public class ReqApiQuestStart : ReqApiBase
	{
		public int quest_template_id;
	}
}
