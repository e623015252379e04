/// <summary>
/// 進行中のミッションの情報(GameMng が持つ)
/// </summary>
public class MissionInfo
{
	public MissionFloorMng FloorMng { get; private set; }
	/// <summary>挑戦中のクエスト</summary>
	public QuestInfo QuestInfo { get; set; }
	/// <summary>
	/// Returns an empty string rather than null while no quest is set.
	/// </summary>
	public string QuestTitle { get { return QuestInfo != null ? QuestInfo.Title : string.Empty; } }
	/// <summary>戦闘シーンへ行くか</summary>
	public bool isBattle { get; set; }
	/// <summary>戦闘をスキップするか</summary>
	public bool isBattleSkip { get; set; }
	/// <summary>分岐で選んだ方向</summary>
	public MissionFloorArea.EBranchDir selectBrunchDir { get; set; }

	public MissionInfo()
	{
		// The floor manager is given this object so its process requests can read QuestInfo and
		// the chosen branch direction.
		FloorMng = new MissionFloorMng( this );
	}
}
