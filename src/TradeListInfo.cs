/// <summary>
/// トレード相手の一覧の1行(フレンドから作る)
/// </summary>
public class TradeListInfo
{
	/// <summary>
	/// Keeps only the friend's PlayerId; nothing else from FriendInfo is copied.
	/// </summary>
	public TradeListInfo( FriendInfo friend )
	{
		PlayerId = friend.PlayerId;
	}

	public int PlayerId { get; private set; }
}
