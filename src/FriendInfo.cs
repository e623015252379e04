/*
 * Holds one player in the friend lists, built from a server RocFriend or, when there is no
 * relation yet, from another player's details or profile. The relation state and the new flag stay
 * private and are read through the is properties. SetRocFriendResult applies a server result only
 * when its target ID matches this player.
 */
using ZALDENEX.Net;

/// <summary>
/// フレンド(または申請中・申請を受けた相手)1人。State はサーバーの関係状態:
/// 1 = 自分から申請中、2 = 相手から申請が来ている、3 = フレンド。
/// </summary>
public class FriendInfo
{
	private const int STATE_APPLIED = 1;
	private const int STATE_REQUEST = 2;
	private const int STATE_FRIEND = 3;

	private int m_State;
	private int m_IsNew;

	public FriendInfo( RocFriend roc )
	{
		PlayerId = roc.TargetPlayerId;
		PlayerName = ZALDENEXNetAPI.UTF8Base64ToString( roc.TargetPlayerName );
		IconId = roc.TargetPlayerIcon;
		PlayerLevel = roc.TargetLevel;
		FriendNum = roc.TargetNowFriend;
		IsCheer = roc.IsCheer > 0;
		m_State = roc.State;
		m_IsNew = roc.IsNew;
	}

	/// <summary>詳細表示中のプレイヤーから作る(関係はまだ無い)</summary>
	public FriendInfo( OtherPlayerInfo other )
	{
		// The state stays 0, so isFriend, isRequest and isApplied are all false, and IsCheer is
		// false.
		PlayerId = other.PlayerId;
		PlayerName = other.PlayerName;
		IconId = other.PlayerIcon;
		PlayerLevel = other.Level;
		FriendNum = other.FriendNum;
	}

	/// <summary>プロフィールを見ているプレイヤーから作る(関係はまだ無い)</summary>
	public FriendInfo( PersonalInfo personal )
	{
		// FriendNum is not set here and stays 0.
		PlayerId = personal.PlayerId;
		PlayerName = personal.PlayerName;
		IconId = personal.IconId;
		PlayerLevel = personal.Level;
	}

	public int PlayerId { get; private set; }
	public string PlayerName { get; private set; }
	public int IconId { get; private set; }
	public int PlayerLevel { get; private set; }
	public int FriendNum { get; private set; }

	/// <summary>今日すでに応援したか</summary>
	public bool IsCheer { get; private set; }

	public bool isFriend	{ get { return m_State == STATE_FRIEND; } }
	public bool isRequest	{ get { return m_State == STATE_REQUEST; } }
	public bool isApplied	{ get { return m_State == STATE_APPLIED; } }
	public bool isNew		{ get { return m_IsNew > 0; } }

	/// <summary>
	/// 申請・承認などの結果がこのプレイヤーのものなら関係を更新して true。
	/// </summary>
	public bool SetRocFriendResult( RocFriendResult result )
	{
		// Results for other players are ignored, so one result can be offered to every entry in a
		// list.
		if( result.TargetPlayerId != PlayerId )
		{
			return false;
		}
		m_State = result.State;
		m_IsNew = result.IsNew;
		return true;
	}

	public void UpdateCheer( RocFriendCheerResult result )
	{
		IsCheer = result.IsCheer > 0;
	}

	public void Dispose()
	{
		PlayerName = null;
	}
}
