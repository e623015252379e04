namespace ZALDENEX.Net
{
	/// <summary>REQ_API_QUEST_GET_LIST (only the common fields)</summary>
	public class ReqApiQuestGetList : ReqApiBase
	{
	}
}
