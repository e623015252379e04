namespace ZALDENEX.Net
{
	/// <summary>REQ_API_MISSION_PROCESS: マスのイベントを進める(分岐の選択、部屋に入る、戦闘の結果)</summary>
	public class ReqApiMissionProcess : ReqApiBase
	{
		public int quest_template_id;
		public int select;		// 分岐で選んだ方向(0:左 1:右)
		public int is_room;		// 部屋に入る(1)
		public int is_win;		// 戦闘に勝った(1)
	}
}
