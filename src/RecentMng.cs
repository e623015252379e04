/*
 * The arena and campaign ids are read from the cached RocPlayerAsync on every access, so they
 * follow the latest receive and are 0 when nothing is cached. News and recents start as empty
 * arrays and are replaced only by RequestNewsAndRecent. That method asks for news first and asks
 * for recents only after the news request succeeds.
 */
using System;
using ZALDENEX.Net;

/// <summary>
/// 最近遊んだアリーナとキャンペーン。プレイヤー情報(非同期, RocPlayerAsync)の最新の受信分から読む。
/// 未受信なら ID は 0 (なし)。ホームの情報バーに流すお知らせと近況(足あと)も持つ。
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

	// お知らせと近況(未受信なら空)
	public RocNews[] News		{ get; private set; }
	public RocRecent[] Recents	{ get; private set; }

	public RecentMng()
	{
		News = new RocNews[0];
		Recents = new RocRecent[0];
	}

	/// <summary>お知らせ(NEWS_GET_LIST)と近況(RECENT_GET_LIST)を取り直す。didEnd には両方取れたかが渡る。</summary>
	public void RequestNewsAndRecent( Action<bool> didEnd )
	{
		NetCommand.REQ_API_NEWS_GET_LIST.ToRequest().ConnectToServer( news => {
			RocNewsList newsList = news.Find( ServerClassCode.RocNewsList ) as RocNewsList;
			// The news list is kept whenever it is present, even if the reply is flagged as an
			// error.
			if( newsList != null && newsList.NewsList != null ) News = newsList.NewsList;
			if( news.IsError )
			{
				didEnd( false );
				return;
			}
			NetCommand.REQ_API_RECENT_GET_LIST.ToRequest().ConnectToServer( recent => {
				RocRecentList recentList = recent.Find( ServerClassCode.RocRecentList ) as RocRecentList;
				if( recentList != null && recentList.RecentList != null ) Recents = recentList.RecentList;
				// Reaching this point means the news request succeeded, so true here means both
				// requests did.
				didEnd( !recent.IsError );
			} );
		} );
	}
}
