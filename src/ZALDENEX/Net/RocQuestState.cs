namespace ZALDENEX.Net
{
	/// <summary>RocQuest.State の値(QuestDefine.EState と同じ並び)</summary>
	public enum RocQuestState
	{
		STATE_BREAK = 8,	// 中断
	}
}
