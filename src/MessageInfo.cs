/*
 * Wraps one mail message, or a player or friend shown in the same list, behind a single set of
 * properties. Sources are checked in a fixed order: m_Player, then m_Friend, then the mail
 * together with any stored result, and the first non-null one answers. isFriend is worked out once
 * at construction from FriendMng. IsSelf matches entries by PlayerId and RegisterDate.
 */
using UnityEngine;
using ZALDENEX.Net;

public class MessageInfo
{
	//--------------------------------------------------------------------------
	// data
	RocMessage				m_Mail;
	RocMessageResult		m_Result;
	
	FriendInfo				m_Friend;
	OtherPlayerInfo			m_Player;
	
	//--------------------------------------------------------------------------
	// property
	public int PlayerId
	{
		get{
			if( m_Player != null ) return m_Player.PlayerId;
			if( m_Friend != null ) return m_Friend.PlayerId;

			// A stored result takes precedence over the mail for the id, the date and isNew.
			return ( m_Result != null )?( m_Result.TargetPlayerId ):( m_Mail.TargetPlayerId );
		}
	}

	public int IconId
	{
		get
		{
			if( m_Player != null ) return m_Player.PlayerIcon;
			if( m_Friend != null ) return m_Friend.IconId;
			
			// Icon, name, subject and text always come from the mail, even when a result is
			// stored.
			return m_Mail.TargetPlayerIcon;
		}
	}
	
	public string PlayerName
 	{
		get{
			if( m_Player != null ) return m_Player.PlayerName;
			if( m_Friend != null ) return m_Friend.PlayerName;
			
			return ZALDENEXNetAPI.UTF8Base64ToString(m_Mail.TargetPlayerName);
		}
	}
	
	public int PlayerLevel
	{
		get{
			if( m_Player != null ) return m_Player.Level;
			if( m_Friend != null ) return m_Friend.PlayerLevel;
			
			return 0;
		}
	}

	public int FriendNum
	{
		get{
			if( m_Player != null ) return m_Player.FriendNum;
			if( m_Friend != null ) return m_Friend.FriendNum;
			
			return 0;
		}
	}
	
	public ulong RegisterDate
 	{
		get{
			// Player and friend sources have no date and report 0, so IsSelf between two of them
			// compares PlayerId only.
			if( m_Player != null ) return 0;
			if( m_Friend != null ) return 0;
			
			return ( m_Result != null )?( m_Result.RegisterDate ):( m_Mail.RegisterDate );
		}
	}
	
	public string Subject
 	{
		get{
			if( m_Player != null ) return string.Empty;
			if( m_Friend != null ) return string.Empty;
			
			return ZALDENEXNetAPI.UTF8Base64ToString( m_Mail.Title );
		}
	}
	
	public string Message
 	{
		get{
			if( m_Player != null ) return string.Empty;
			if( m_Friend != null ) return string.Empty;

			return ZALDENEXNetAPI.UTF8Base64ToString( m_Mail.Text );
		}
	}
	
	public bool isNew
	{
		get{
			if( m_Player != null ) return false;
			if( m_Friend != null ) return false;
			
			return ( m_Result != null )?( m_Result.IsNew == 1 ):( m_Mail.IsNew == 1 );
		}
	}
	
	public bool isFriend
	{
		get; private set;
	}

	public bool isAdmin
	{
		// An entry whose PlayerId is 0 counts as admin.
		get{ return (PlayerId == 0 ); }
	}

	//--------------------------------------------------------------------------
	public MessageInfo( RocMessage roc )
	{
		m_Mail = roc;
		// m_Mail is assigned first because PlayerId falls back to it; the flag is not refreshed if
		// the friend list changes later.
		isFriend = ( GameMng.Inst.FriendMng.GetFriendInfo( PlayerId ) != null );
	}

	public MessageInfo( OtherPlayerInfo info )
	{
		m_Player = info;
		isFriend = ( GameMng.Inst.FriendMng.GetFriendInfo( m_Player.PlayerId ) != null );
	}
	
	public MessageInfo( FriendInfo info )
	{
		m_Friend = info;
		isFriend = ( GameMng.Inst.FriendMng.GetFriendInfo( m_Friend.PlayerId ) != null );
	}
	
	//--------------------------------------------------------------------------
	public void Dispose()
	{
		// The wrapped player or friend object is disposed along with this entry.
		if( m_Player != null )
		{
			m_Player.Dispose();
		}
		m_Player = null;
		
		if( m_Friend != null )
		{
			m_Friend.Dispose();
		}
		m_Friend = null;
		
		m_Result = null;
		m_Mail = null;
	}
	
	public bool SetResult( RocMessageResult roc )
	{
		// A result is kept only when it targets the same player and the same date.
		if( !IsSelf( roc ) )
			return false;
		
		m_Result = roc;

		return true;
	}
	
	//--------------------------------------------------------------------------
	public bool IsSelf( MessageInfo other )
	{
		if( other == null )
			return false;
		
		if( PlayerId != other.PlayerId )
			return false;
		
		return ( RegisterDate == other.RegisterDate );
	}
	
	public bool IsSelf( RocMessageResult roc )
	{
		if( roc == null )
			return false;
		
		if( PlayerId != roc.TargetPlayerId )
			return false;
		
		return ( RegisterDate == roc.RegisterDate );
	}
	
	public string Dump()
	{
		return " > ["+GetType()+"] "+"Id:"+PlayerId+", "+"Register: "+RegisterDate+", "+"Subject:"+Subject+", "+(m_Player != null)+", "+(m_Friend != null)+", "+(m_Result != null)+", "+(m_Mail != null);
	}
}
