/*
 * Wraps one present in one of three forms. A list row has only index and type. A detailed entry
 * comes through SetInfo, which also fills the contents and marks it checked. A gift target built
 * from a friend has index -1 and only the player id.
 */
using ZALDENEX.Net;

/// <summary>
/// プレゼントボックスの1件。一覧(RocPresent)では中身が無く、詳細(RocPresentInfo)を受け取ると中身が入る。
/// フレンドへ贈るときの宛先としても使う(そのときは PlayerId だけを持つ)。
/// </summary>
public class PresentInfo
{
	private RocPresentEntry[] m_EntryList;

	public PresentInfo( RocPresent rocPresent )
	{
		index = rocPresent.Index;
		Type = rocPresent.Type;
		isChecked = false;
	}

	public PresentInfo( RocPresentInfo rocPresentInfo )
	{
		SetInfo( rocPresentInfo );
	}

	public PresentInfo( FriendInfo friend )
	{
		index = -1;
		PlayerId = friend.PlayerId;
	}

	/// <summary>サーバーのプレゼント番号</summary>
	public int index { get; private set; }

	/// <summary>送付種別(ServerDefine.PRESENT_SENDTYPE_*)</summary>
	public int Type { get; private set; }

	/// <summary>贈り先のプレイヤー(宛先として作ったときだけ)</summary>
	public int PlayerId { get; private set; }

	/// <summary>詳細を受け取ったか</summary>
	public bool isChecked { get; private set; }

	/// <summary>中身(詳細を受け取るまでは null)</summary>
	public RocPresentEntry[] EntryList { get { return m_EntryList; } }

	/// <summary>中身が1つも無いか</summary>
	public bool isInfoEmpty { get { return m_EntryList == null || m_EntryList.Length == 0; } }

	/// <summary>招待ボーナスのプレゼントか</summary>
	public bool IsInviteBonus { get { return Type == (int)ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE; } }

	/// <summary>
	/// SetInfo also overwrites index and type, so calling it on a list row turns that row in place
	/// into a checked one with contents.
	/// </summary>
	public void SetInfo( RocPresentInfo rocPresentInfo )
	{
		index = rocPresentInfo.Index;
		Type = rocPresentInfo.Type;
		m_EntryList = rocPresentInfo.EntryList;
		isChecked = true;
	}
}
