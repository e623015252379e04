/*
 * Downloads the whole mail list from the server page by page into a MessageList, then pages
 * through it locally. Read and delete requests record which one was sent in m_ResultType, so
 * UpdateFrom(RocMessageResult) knows whether the reply marks a message read or removes it. Each
 * list reply and each result reply also triggers PlayerInfo.SyncMessageCount. Init must run before
 * the other members.
 */
using System;
using System.Linq;
using UnityEngine;
using ZALDENEX.Net;

public class MessageMng
{
	//--------------------------------------------------------------------------
	// data
	RocMessageSendResult	m_SendResult;
	EResultType				m_ResultType;
	MessageList				m_MessageList;

	/// <summary>
	/// Reports 0 until a send result arrives.
	/// </summary>
	public int SendNum { get{ return (m_SendResult == null)?(0):(m_SendResult.MessageOnedayCount);} }
	
	/// <summary>
	/// Server total from the latest list reply; LoadMaxIndex is derived from it.
	/// </summary>
	int m_ServerListNum = 0;
	
	public MessageInfo[] MessageList{ get{ return m_MessageList.ToArray( ListIdx ); } }
	
	int ListIdx { get{ return m_MessageList.Index; } set{ m_MessageList.Index = value;} }
	
	public bool isNext{ get{ return m_MessageList.isNext; } }
	public bool isBack{ get{ return m_MessageList.isPrev; } }
	
	public int UnreadNum { get{ return m_MessageList.GetUnreadNum(); } }

	int LoadMaxIndex { get{ return m_MessageList.GetIndexNum(m_ServerListNum); } }
	bool isNextLoad { get{ return LoadMaxIndex > ListIdx; } }
	
	//--------------------------------------------------------------------------
	enum EResultType {
		Empty = 0,
		Read,
		Erase,
	}
	
	//--------------------------------------------------------------------------
	public void Init()
	{
		m_MessageList = new MessageList();
	}
	
	public void Dispose()
	{
		m_SendResult = null;
		
		if( m_MessageList != null ){
			m_MessageList.Refresh();
		}
	}

	public void UpdateFrom( RocMessageList roc )
	{
		m_ServerListNum = roc.MessageTotalCount;
		m_MessageList.AddData( roc.MessageList );
		GameMng.Inst.PlayerInfo.SyncMessageCount();
	}

	public void UpdateFrom( RocMessageResult roc )
	{
		// Empty, the default before any request, ignores the reply.
		switch( m_ResultType )
		{
		case EResultType.Read:
			m_MessageList.SetRead( roc );
			break;
			
		case EResultType.Erase:
			m_MessageList.Erase( roc );
			break;

		default:
			break;
		}
		GameMng.Inst.PlayerInfo.SyncMessageCount();
	}
	
	public void UpdateFrom( RocMessageSendResult roc )
	{
		m_SendResult = roc;
	}

	//--------------------------------------------------------------------------
	public void Reflesh()
	{
		m_ServerListNum = 0;

		m_MessageList.Refresh();
	}
	
	public void RequestMessageList( Action<bool> didLoad )
	{
		// Stored entries and the total are cleared first, because AddData appends.
		Reflesh();
		SplitRequestMessageList(0, didLoad);
	}
	
	void SplitRequestMessageList( int index, Action<bool> didLoad )
	{
		ListIdx = index;
		// Index 0 is always fetched; later indexes are fetched only while LoadMaxIndex exceeds the
		// index. On finish or failure the view returns to index 0.
		if ( ListIdx > 0 && !isNextLoad ){
			ListIdx = 0;
			m_MessageList.Dump();
			didLoad( true );
		} else {
			RequestMessageList( ListIdx, (bool success) =>
			{
				if ( ! success ){
					ListIdx = 0;
					didLoad( false );
				} else {
					SplitRequestMessageList( ListIdx + 1, didLoad );
				}
			});
		}
	}

	public void RequestNextMessageList( Action<bool> didLoad )
	{
		// Moves only through pages already loaded; no request is sent, and the callback reports
		// whether the index moved.
		bool isNext_ = this.isNext;
		if ( isNext_ ) ++ListIdx;
		didLoad( isNext_ );
	}
	
	public void RequestPrevMessageList( Action<bool> didLoad )
	{
		bool isBack_ = this.isBack;
		if ( isBack_ ) --ListIdx;
		didLoad( isBack_ );
	}
	
	public void RequestSetReadMessage( MessageInfo info, Action<bool> didLoad )
	{
		m_ResultType = EResultType.Read;
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestSetReadMessage( info, didLoad );
	}
	
	public void RequestSendMessage( MessageInfo info, string subject, string message, Action<bool> didLoad )
	{
		string subject_base64 = ZALDENEXNetAPI.StringToUTF8Base64( subject );
		string message_base64 = ZALDENEXNetAPI.StringToUTF8Base64( message );
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestSendMessage( info, subject_base64, message_base64, didLoad );
	}
	
	public void RequestRemoveMessage( MessageInfo info, Action<bool> didLoad )
	{
		m_ResultType = EResultType.Erase;
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestDeleteMessage( info, didLoad );
	}
	
	//--------------------------------------------------------------------------
	void RequestMessageList( int idx, Action<bool> didLoad )
	{
		// The index becomes an offset: idx 2 with DisplayMax 50 asks for 50 messages starting at
		// 100.
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestGetMessageList( (idx*m_MessageList.DisplayMax) , m_MessageList.DisplayMax, didLoad );
	}
	
	public void RequestPlayerSearch( string name, Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Message.RequestPlayerSearch( name, didLoad );
	}
	
}
