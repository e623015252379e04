/*
 * Posts one int, quest_template_id, beside the common account_id and app_version fields.
 */
namespace ZALDENEX.Net
{
	/// <summary>REQ_API_QUEST_READ: クエストを既読にする(答えはプレイヤーのクエスト一覧)</summary>
	public class ReqApiQuestRead : ReqApiBase
	{
		public int quest_template_id;
	}
}
