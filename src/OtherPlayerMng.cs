/*
 * Keeps only the latest other-player detail. UpdateFrom first disposes the previous one through
 * Clear and then wraps the new reply, so IsDetail is true only for that one player's ID.
 */
using ZALDENEX.Net;

/// <summary>
/// 他プレイヤーの詳細表示。DetailInfo は最後に受け取った他プレイヤーの情報(詳細表示中の相手)。
/// </summary>
public class OtherPlayerMng
{
	public OtherPlayerInfo DetailInfo { get; private set; }

	/// <summary>そのプレイヤーの詳細を表示中か</summary>
	public bool IsDetail( int playerId )
	{
		return DetailInfo != null && DetailInfo.PlayerId == playerId;
	}

	public void UpdateFrom( RocOtherPlayer roc )
	{
		Clear();
		DetailInfo = new OtherPlayerInfo( roc );
	}

	/// <summary>詳細表示をやめる(新しい検索の前)</summary>
	public void Clear()
	{
		if( DetailInfo != null )
		{
			DetailInfo.Dispose();
		}
		DetailInfo = null;
	}
}
