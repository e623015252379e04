/*
 * Read-only view of another player's server record; the name is converted with UTF8Base64ToString
 * on every read.
 */
using UnityEngine;
using ZALDENEX.Net;

public class OtherPlayerInfo
{
	//--------------------------------------------------------------------------
	// member
	public int	PlayerId{ get{ return m_Roc.PlayerId; } }
	public string PlayerName{ get{ return ZALDENEXNetAPI.UTF8Base64ToString( m_Roc.PlayerName ); } }
	public int	PlayerIcon{ get{ return m_Roc.PlayerIcon; } }
	public int	Level{ get{ return m_Roc.Level; } }
	public int	FriendNum{ get{ return m_Roc.NowFriend; } }
	
	// data
	RocOtherPlayer	m_Roc;
	
	//--------------------------------------------------------------------------
	public OtherPlayerInfo( RocOtherPlayer roc )
	{
		m_Roc = roc;
	}
	
	public void Dispose()
	{
		// After Dispose every property dereferences null, so none may be read.
		m_Roc = null;
	}

}
