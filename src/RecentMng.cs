using ZALDENEX.Net;

/// <summary>
/// 最近遊んだアリーナとキャンペーン。プレイヤー情報(非同期, RocPlayerAsync)の最新の受信分から読む。
/// 未受信なら ID は 0 (なし)。
/// </summary>
public class RecentMng
{
	private RocPlayerAsync Async
	{
		get { return ZALDENEXNetManager.SharedInstance.NetCaches[ServerClassCode.RocPlayerAsync] as RocPlayerAsync; }
	}

	// 開催中のアリーナ
	public int ArenaId		{ get { return Async != null ? Async.ColosseumTemplateId : 0; } }
	// 最後に遊んだアリーナ
	public int LastArenaId	{ get { return Async != null ? Async.LastColosseumTemplateId : 0; } }
	// 開催中のキャンペーン
	public int CampaignId	{ get { return Async != null ? Async.CampaignTemplateId : 0; } }

	public bool isArena		{ get { return ArenaId != 0; } }
	public bool isCampaign	{ get { return CampaignId != 0; } }
}
