using ZALDENEX.Net;

/// <summary>
/// ホームの建物(酒場)に出すクエストの情報。Load でサーバーのクエスト一覧を取り直す(結果は QuestInfoMng に入る)。
/// </summary>
public class QuestBuildingInfoMng
{
	/// <summary>読み込み済みか</summary>
	public bool isLoad { get; private set; }

	public void Load()
	{
		isLoad = false;
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_QUEST_GET_LIST.ToRequest(), success => { isLoad = success; } );
	}
}
