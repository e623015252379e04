/*
 * Holds the loaded MessageInfo entries for the mail screen and applies server read and delete
 * results to them by matching player and date. The load page size comes from GetListParIndex.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

public class MessageList : IListBinder<MessageInfo>
{
	//--------------------------------------------------------------------------
	// member
	public int Count{ get{ return m_List.Count; } }
	public int DisplayMax{ get{ return GetListParIndex(); } }
	
	//--------------------------------------------------------------------------
	// method
	public MessageList(){
		// Refresh disposes every entry before emptying the list.
		Refresh();
	}
	
	public void Refresh()
	{
		foreach( MessageInfo info in m_List ){
			info.Dispose();
		}
		m_List.Clear();
	}
	
	//--------------------------------------------------------------------------
	public void AddData( RocMessage[] list )
	{
		MessageInfo data = null;
		// Entries are appended with no duplicate check.
		foreach( RocMessage roc in list )
		{
			data = new MessageInfo( roc );
			
			m_List.Add( data );
		}
	}
	
	public void SetRead( RocMessageResult roc )
	{
		foreach( MessageInfo info in m_List )
		{
			// The first match stores the result and ends the search.
			if( info.SetResult( roc ) )
			{
				Dump();
				return;
			}
		}
	}
	
	public void Erase( RocMessageResult roc )
	{
		int n = m_List.FindIndex( info => info.IsSelf(roc) );
		if( n >= 0 )
		{
			m_List.RemoveAt( n );
		}
	}
	
	//--------------------------------------------------------------------------
	public int GetUnreadNum()
	{
		int unread = 0;
		
		foreach( MessageInfo info in m_List ){
			if( info.isNew )
				++unread;
		}

		return unread;
	}
	
	//--------------------------------------------------------------------------
	void SortRegistarDateNew()
	{
		// Newest date first, and equal dates ordered by the lower PlayerId; dates 20 and 10 put 20
		// first.
		m_List.Sort(( x, y ) =>
		{
			if( x.IsSelf( y ) )
				return 0;
			
			if( x.RegisterDate == y.RegisterDate )
				return ( x.PlayerId < y.PlayerId )?( -1 ):( 1 );
			
			return ( x.RegisterDate < y.RegisterDate )?( 1 ):( -1 );
		});

	}
	
	protected override int GetListParIndex()
	{
		return 50;
	}
	
	public void Dump()
	{
	}

}
