/*
 * Callers set isRecieveFriend before asking for a friend's status. UpdateFrom ignores every status
 * that arrives while the flag is down, so only the first status after the flag is set is kept.
 */
using ZALDENEX.Net;

/// <summary>
/// フレンドの詳細取得中フラグ。立っている間に届いた RocPlayerStatus はフレンドのもので、
/// 受け取ったらフラグを下ろす。
/// </summary>
public class PlayerFriendInfo
{
	/// <summary>フレンドの詳細(RocPlayerStatus)を待っているか</summary>
	public bool isRecieveFriend { get; set; }

	/// <summary>最後に受け取ったフレンドの詳細</summary>
	public RocPlayerStatus FriendStatus { get; private set; }

	public void Init()
	{
		isRecieveFriend = false;
		FriendStatus = null;
	}

	public void Dispose()
	{
		isRecieveFriend = false;
		FriendStatus = null;
	}

	public void UpdateFrom( RocPlayerStatus rocPlayerStatus )
	{
		if( !isRecieveFriend )
		{
			return;
		}
		FriendStatus = rocPlayerStatus;
		isRecieveFriend = false;
	}
}
