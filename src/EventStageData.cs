/// <summary>
/// イベントステージで流すコマンドの並び
/// </summary>
public class EventStageData
{
	public EventCmdData[] Cmds { get; private set; }

	public EventStageData( EventCmdData[] cmds )
	{
		Cmds = cmds;
	}

	/// <summary>タスクIDのコマンドの位置(無ければ -1)</summary>
	public int IndexOfTask( int taskId )
	{
		// Null entries are skipped. With duplicate task IDs the first match wins, and no match
		// gives -1, which makes Jump close the stage.
		return System.Array.FindIndex( Cmds, c => c != null && c.TaskID == taskId );
	}
}
