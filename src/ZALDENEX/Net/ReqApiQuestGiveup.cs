/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_QUEST_GIVEUP: クエストをあきらめる</summary>
	public class ReqApiQuestGiveup : ReqApiBase
	{
		public int quest_template_id;
	}
}
