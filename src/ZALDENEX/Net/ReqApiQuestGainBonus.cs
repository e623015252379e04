/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_QUEST_GAIN_BONUS: クエストの報酬を受け取る</summary>
	public class ReqApiQuestGainBonus : ReqApiBase
	{
		public int quest_template_id;
	}
}
