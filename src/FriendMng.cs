/*
 * Keeps the client's friend list and its list of pending friend requests, fills both from paged
 * server replies, and answers lookups and filtered array copies for the message, trade, present
 * and status screens. The request methods send paged calls through ZALDENEXNetManager and set
 * m_isUpdateFriend, so UpdateFrom(RocFriendList) knows which list a reply belongs to. m_Count
 * holds the current page and the server total, and m_State decides whether a reply replaces the
 * list or extends it. Both list kinds share m_Count and m_State, so one paged load should finish
 * before the other begins. Init must run before any other member, and after Dispose the object
 * needs Init again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZALDENEX.Net;

public class FriendMng
{
	//--------------------------------------------------------------------------
	// data
	List<FriendInfo> m_FriendInfo;
	/// <summary>
	/// Entries whose isFriend is false, kept apart from m_FriendInfo and later split by their
	/// isRequest and isApplied flags.
	/// </summary>
	List<FriendInfo> m_ReqFriendInfo;
	
	ListCount m_Count;
	ListState m_State;
	
	/// <summary>
	/// True after RequestFriendList and false after RequestFriendRequestList; it sends the next
	/// RocFriendList reply to the friend list or to the request list.
	/// </summary>
	bool m_isUpdateFriend;
	
	/// <summary>
	/// Set once a request-list reply has been applied, cleared by Reflesh and read by
	/// isReqFriendInfoSetted.
	/// </summary>
	bool m_FriendUpdated = false;

	/// <summary>
	/// Set only by UpdateFrom(RocPlayerAsync), which sets it to 0.
	/// </summary>
	int m_isChange;
	/// <summary>
	/// Counts request entries marked isNew that were added since the request list was last cleared.
	/// </summary>
	int m_UnreadNum;
	
	// property
	public int FriendTotalNum
	{
		// This is the total from the latest list reply, not the number of entries held locally
		// (see FriendListNum).
		get{ return m_Count.Total; }
	}

	public int FriendListNum
	{
		get{ return m_FriendInfo.Count; }
	}

	public int isChange
	{
		get{ return m_isChange; }
	}

	public int UnreadNum
	{
		get{ return m_UnreadNum; }
	}
	
	//--------------------------------------------------------------------------
	// アクセサ
	public bool isNext
	{
		get{ return m_Count.isNext; }
	}
	
	public bool isBack
	{
		get{ return m_Count.isBack; }
	}
	
	// 初期化処理
	public void Init()
	{
		m_FriendInfo = new List<FriendInfo>();
		m_ReqFriendInfo = new List<FriendInfo>();
		m_Count = new ListCount();
		m_State = new ListState();
	}
	
	/// <summary>
	/// Disposes every held FriendInfo before dropping the lists; the null checks let it run even if
	/// Init never did.
	/// </summary>
	public void Dispose()
	{
		m_State = null;
		m_Count = null;
		
		if( m_ReqFriendInfo != null )
		{
			foreach( FriendInfo info in m_ReqFriendInfo )
				info.Dispose();
			
			m_ReqFriendInfo.Clear();
		}
		m_ReqFriendInfo = null;
		
		if( m_FriendInfo != null )
		{
			foreach( FriendInfo info in m_FriendInfo )
				info.Dispose();
			
			m_FriendInfo.Clear();
		}
		m_FriendInfo = null;
	}

	public void UpdateFrom( RocFriendList rocList )
	{
		// The total is stored before the branch, so isNext and IsValidPage for the following page
		// already use this reply's count.
		m_Count.SetTotal( rocList.FriendTotalCount );

		if( m_isUpdateFriend )
		{
			// On the first reply of a load the state is eCreate and the list is rebuilt; during a
			// serial load Add() was called first, so this page is appended instead.
			if( m_State.isListClear )
				m_FriendInfo.Clear();
			
			// Returns to eCreate, so a later single-page reply replaces the list unless Add() runs
			// first.
			m_State.Reset();

			for( int i=0; i<rocList.FriendList.Length; i++ )
			{
				FriendInfo info = new FriendInfo( rocList.FriendList[i] );
				// Non-friend entries in a friend-list reply are dropped here.
				if( !info.isFriend )
					continue;
				
				// An entry with the same PlayerId replaces the old one at its index, which keeps
				// the order and avoids duplicates across pages.
				int n = m_FriendInfo.FindIndex( item => (item.PlayerId == info.PlayerId) );
				if( n != -1 )
				{
					m_FriendInfo.RemoveAt( n );
					m_FriendInfo.Insert( n, info );
				}
				else
				{
					m_FriendInfo.Add( info );
				}
				
			}

			// The same reply is then passed on to the player's own info, after the list is built.
			GameMng.Inst.PlayerInfo.Value.UpdateFrom(rocList);
		}
		else
		{
			if( m_State.isListClear )
			{
				// The unread counter restarts together with the list, so it counts only entries of
				// the current load.
				m_UnreadNum = 0;
				m_ReqFriendInfo.Clear();
			}
			
			m_State.Reset();

			for( int i=0; i<rocList.FriendList.Length; i++ )
			{
				FriendInfo info = new FriendInfo( rocList.FriendList[i] );
				if( info.isFriend )
					continue;

				int n = m_ReqFriendInfo.FindIndex( item => (item.PlayerId == info.PlayerId) );
				if( n != -1 )
				{
					m_ReqFriendInfo.RemoveAt( n );
					m_ReqFriendInfo.Insert( n, info );
				}
				else
				{
					m_ReqFriendInfo.Add( info );

					// Only new additions count; a replaced entry was counted when it was first
					// added, so a page sent again does not raise the number.
					if( info.isNew )
						++m_UnreadNum;
				}
			}

			m_FriendUpdated = true;
		}
	}
	
	public void UpdateFrom( RocFriendResult rocResult )
	{
		// The result goes to the first friend entry whose SetRocFriendResult accepts it, and
		// failing that to the first accepting request entry.
		for( int i=0; i<m_FriendInfo.Count; i++ )
		{
			if( m_FriendInfo[i].SetRocFriendResult( rocResult ) )
				return;
		}
		
		for( int i=0; i<m_ReqFriendInfo.Count; i++ )
		{
			if( m_ReqFriendInfo[i].SetRocFriendResult( rocResult ) )
				return;
		}
		
		// If no held entry accepted it and OtherPlayerMng holds a detail for the target, that
		// detail is wrapped and kept as a new request entry, but only if it accepts the result.
		if( GameMng.Inst.OtherPlayerMng.IsDetail( rocResult.TargetPlayerId) )
		{
			FriendInfo friend_info = new FriendInfo( GameMng.Inst.OtherPlayerMng.DetailInfo );
			if( friend_info.SetRocFriendResult( rocResult ) )
			{
				m_ReqFriendInfo.Add( friend_info );
			}
			return;
		}
	}

	public void UpdateFrom( ZALDENEX.Net.RocPlayerAsync roc )
	{
		m_isChange = 0;
	}

	public void UpdateFrom( RocFriendCheerResult roc )
	{
		// Every entry with the target id is updated, not just the first one.
		foreach( FriendInfo friend_info_ in m_FriendInfo ){
			if( friend_info_.PlayerId == roc.TargetPlayerId ){
				friend_info_.UpdateCheer( roc );
			}
		}
	}

	//--------------------------------------------------------------------------
	public void Reflesh()
	{
		// Empties both lists and replaces the page counter without disposing the entries or
		// touching m_State and m_UnreadNum; isReqFriendInfoSetted reports false until the next
		// request-list reply.
		m_FriendInfo.Clear();
		m_ReqFriendInfo.Clear();

		m_FriendUpdated = false;
		
		m_Count = new ListCount();
	}
	
	public FriendInfo GetFriendInfo( int playerId )
	{
		FriendInfo target_info = null;
		
		// Searches only the friend list and returns null when the id is absent.
		int n = m_FriendInfo.FindIndex( info => (info.PlayerId == playerId) );
		if( n != -1 )
			target_info = m_FriendInfo[n];
		
		return target_info;
	}
	
	public FriendInfo FindFriend( PersonalInfo info )
	{
		// Looks in the friend list, then in the request list; the fallback FriendInfo built from
		// info is not added to either list.
		FriendInfo result = GetFriendInfo( info.PlayerId );
		if( result != null )
			return result;
		
		result = m_ReqFriendInfo.Find( obj => (obj.PlayerId == info.PlayerId) );
		if( result != null )
			return result;
		
		return new FriendInfo( info );
	}
	
	//--------------------------------------------------------------------------
	public bool IsFriend( int playerId )
	{
		// An entry must have isFriend set as well as a matching id.
		List<FriendInfo> list = m_FriendInfo.FindAll( info => info.isFriend );

		if( list.FindIndex( info => info.PlayerId == playerId ) == -1 )
			return false;
		
		return true;
	}
	
	//--------------------------------------------------------------------------
	public bool isReqFriendInfoSetted()
	{
		return m_FriendUpdated;
	}
	
	public FriendInfo[] GetFriendList()
	{
		// FindAll builds a new list, so clearing it leaves m_FriendInfo intact; the returned array
		// holds the same FriendInfo objects.
		List<FriendInfo> list = m_FriendInfo.FindAll( info => info.isFriend );
		
		FriendInfo[] temp = list.ToArray();
		
		list.Clear();
		
		return temp;
	}
	
	public FriendInfo[] GetFriendRequestList()
	{
		List<FriendInfo> list = m_ReqFriendInfo.FindAll( info => info.isRequest );
		
		FriendInfo[] temp = list.ToArray();
		
		list.Clear();
		
		return temp;
	}
	
	public FriendInfo[] GetFriendAppliedList()
	{
		List<FriendInfo> list = m_ReqFriendInfo.FindAll( info => info.isApplied );
		
		FriendInfo[] temp = list.ToArray();
		
		list.Clear();
		
		return temp;
	}
	
	public MessageInfo[] GetMessageInfoList()
	{
		// One wrapper is built per isFriend entry, in list order.
		FriendInfo[] friend = GetFriendList();
		
		MessageInfo[] messageInfo = new MessageInfo[friend.Length];
		for( int i=0; i<friend.Length; i++ )
		{
			messageInfo[i] = new MessageInfo( friend[i] );
		}
		
		return messageInfo;
	}
	
	public TradeListInfo[] GetTradeListInfo()
	{
		FriendInfo[] friend = GetFriendList();
		
		TradeListInfo[] tradeInfo = new TradeListInfo[friend.Length];
		for( int i=0; i<friend.Length; i++ )
		{
			tradeInfo[i] = new TradeListInfo( friend[i] );
		}
		
		return tradeInfo;
	}

	public FriendInfo[] GetEnableTradeFriends()
	{
		// With no trade listings, or no friends held, every friend is eligible and the filter is
		// skipped.
		if( GameMng.Inst.TradeMng.TradeListTotal == 0 )
			return GetFriendList();

		// リストが空なら全て返す
		if( m_FriendInfo.Count == 0 )
			return GetFriendList();

		List<FriendInfo> list = new List<FriendInfo>();
		
		FriendInfo[] friendList = GetFriendList();
		foreach(FriendInfo obInfo in friendList)
		{
			// 募集中の中にあった場合もスキップ
			if( GameMng.Inst.TradeMng.IsTrade( obInfo.PlayerId ) )
				continue;
			
			list.Add( obInfo );
		}
		
		return list.ToArray();
	}

	public PresentInfo[] GetPresentInfoList()
	{
		FriendInfo[] friend = GetFriendList();
		
		PresentInfo[] presentInfo = new PresentInfo[friend.Length];
		for( int i=0; i<friend.Length; i++ )
		{
			presentInfo[i] = new PresentInfo( friend[i] );
		}
		
		return presentInfo;
	}

	//--------------------------------------------------------------------------
	public void RequestAllFriendList( Action<bool> didLoad, bool isLoad = true )
	{
		// When isLoad is false the network is skipped entirely and success is reported.
		if( !isLoad ){
			didLoad( true );
			return;
		}
		
		// The first page is fetched from a fresh counter; further pages follow only if that
		// reply's total says more exist.
		UpdateFriendList( delegate(bool loadResult)
		{
			if( !isNext ){
				didLoad.Invoke(loadResult);
				return;
			}
			
			SerialRequestFriendList( loadResult, didLoad );
		});
	}
	
	/// <summary>
	/// Fetches page after page through callbacks until isNext turns false, passing the latest
	/// success flag on to didLoad. Calling Add() before each request makes the reply append rather
	/// than replace. Example: a total of 85 gives pages 0, 1 and 2, because isNext is 85 &gt; 40 on
	/// page 0, 85 &gt; 80 on page 1, and 85 &gt; 120 is false on page 2.
	/// </summary>
	void SerialRequestFriendList( bool loadResult, Action<bool> didLoad )
	{
		if( !isNext )
		{
			didLoad.Invoke(loadResult);
			return;
		}
		
		m_State.Add();
		++m_Count.Page;
		RequestFriendList( m_Count.Page, delegate(bool success){
			SerialRequestFriendList( success, didLoad );
		});
	}

	public void UpdateFriendList( Action<bool> didLoad )
	{
		// A fresh counter has total 0 and page 0, and IsValidPage(0) passes because 0 > 0 is
		// false, so page 0 is always requested.
		m_Count = new ListCount();
		m_State.Reset();

		RequestFriendList( 0, didLoad );
	}
	
	public void RequestNextFriendList( Action<bool> didLoad )
	{
		if( !isNext )
		{
			didLoad.Invoke(false);
			return;
		}
		
		// Uses the stored page plus one, and RequestFriendList rejects it if it is out of range.
		// m_State is left at eCreate, so the reply replaces the list with that single page.
		RequestFriendList( m_Count.Page+1, didLoad );
	}
	
	public void RequestBackFriendList( Action<bool> didLoad )
	{
		if( !isBack )
		{
			didLoad.Invoke( false );
			return;
		}
		
		// Same as the next-page case, one page lower; page 0 never gets here because isBack is
		// false there.
		RequestFriendList( m_Count.Page-1, didLoad );
	}

	void RequestFriendList( int page, Action<bool> didLoad )
	{
		// An out-of-range page reports failure without any network call and resets m_State.
		if( !m_Count.IsValidPage( page ) )
		{
			m_State.Reset();
			didLoad.Invoke( false );
			return;
		}
		// The page is stored before sending, so isNext and isBack reflect the requested page.
		m_Count.Page = page;
		
		// Set before the call, so UpdateFrom puts the reply into m_FriendInfo.
		m_isUpdateFriend = true;

		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestGetFriendList( page, ListCount.ListMax, didLoad );
	}

	//--------------------------------------------------------------------------
	void SerialRequestFriendRequestList( bool loadSuccess, Action<bool> didLoad )
	{
		// Same paging loop as SerialRequestFriendList, applied to the request list.
		if( !isNext )
		{
			didLoad.Invoke( loadSuccess );
			return;
		}
		
		m_State.Add();
		++m_Count.Page;
		RequestFriendRequestList( m_Count.Page, delegate( bool success ) {
			SerialRequestFriendRequestList( success, didLoad );
		});
	}
	
	public void UpdateRequestList( Action<bool> didLoad )
	{
		m_Count = new ListCount();
		m_State.Reset();
		
		// Page 0 is fetched first, then the serial loop continues; unlike RequestAllFriendList
		// there is no option to skip loading.
		RequestFriendRequestList( 0, delegate(bool success){
			SerialRequestFriendRequestList( success, didLoad );
		});
	}

	void RequestFriendRequestList( int page, Action<bool> didLoad )
	{
		if( !m_Count.IsValidPage( page ) )
		{
			m_State.Reset();
			didLoad.Invoke( false );
			return;
		}

		// False sends the reply into m_ReqFriendInfo. m_Count.Page is not set here:
		// UpdateRequestList starts at 0, and the serial loop increments it before each call.
		m_isUpdateFriend = false;

		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestGetFriendRequestList( page, ListCount.ListMax, didLoad );
	}

	//--------------------------------------------------------------------------
	public void RequestFriendStatus( FriendInfo info, Action<bool> didLoad )
	{
		// The player's friend flag is raised before each status request; the five overloads differ
		// only in where PlayerId comes from.
		GameMng.Inst.PlayerInfo.Friend.isRecieveFriend = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus( info.PlayerId, didLoad );
	}

	public void RequestFriendStatus( MessageInfo info, Action<bool> didLoad )
	{
		GameMng.Inst.PlayerInfo.Friend.isRecieveFriend = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus( info.PlayerId, didLoad );
	}
	
	public void RequestFriendStatus( PresentInfo info, Action<bool> didLoad )
	{
		GameMng.Inst.PlayerInfo.Friend.isRecieveFriend = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus( info.PlayerId, didLoad );
	}

	public void RequestFriendStatus( TradeListInfo info, Action<bool> didLoad )
	{
		GameMng.Inst.PlayerInfo.Friend.isRecieveFriend = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus( info.PlayerId, didLoad );
	}

	public void RequestFriendStatus( CampaignTeamMemberInfo info, Action<bool> didLoad )
	{
		GameMng.Inst.PlayerInfo.Friend.isRecieveFriend = true;
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetStatus( info.PlayerId, didLoad );
	}

	//--------------------------------------------------------------------------
	public void RequestRemoveFriend( FriendInfo info, Action<bool> didLoad  )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestDisposeFriend( info, didLoad );
	}
	
	public void RequestRemoveFriend( PersonalInfo info, Action<bool> didLoad  )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestDisposeFriend( info.PlayerId, didLoad );
	}

	public void RequestRemoveFriend( int playerId, Action<bool> didLoad  )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestDisposeFriend( playerId, didLoad );
	}

	public void RequestRemoveFriendApplied( FriendInfo info, Action<bool> didLoad  )
	{
		// This goes through the API's RequestRemoveFriend, while the RequestRemoveFriend overloads
		// above go through RequestDisposeFriend.
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestRemoveFriend( info, didLoad );
	}

	public void RequestResendFriendRequest( FriendInfo info, bool isPermit, Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestAnswerFriend( info, isPermit, didLoad );
	}
	
	public void RequestSendFriendRequest( FriendInfo info, string msg, Action<bool> didLoad )
	{
		// The message is converted with StringToUTF8Base64 before sending; texts read back
		// elsewhere go through UTF8Base64ToString.
		string request_msg = ZALDENEXNetAPI.StringToUTF8Base64(msg);
		
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestSendFriend( info, request_msg, didLoad );
	}

	public void RequestSendFriendRequest( int playerId, string msg, Action<bool> didLoad )
	{
		string request_msg = ZALDENEXNetAPI.StringToUTF8Base64(msg);
		
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestSendFriend( playerId, request_msg, didLoad );
	}

	//--------------------------------------------------------------------------
	public void RequestFriendSearch( string name, Action<bool> didLoad )
	{
		// A search that finds nobody leaves no detail from the previous one.
		GameMng.Inst.OtherPlayerMng.Clear();
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendSearch( name, didLoad );
	}

	public void RequestFriendSearchRecommended( Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendSearchRecommended( didLoad );
	}

	//--------------------------------------------------------------------------
	public void RequestFriendCheer( int playerId, Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendCheer( playerId, didLoad );
	}

	public void RequestFriendConsumePoint( Action<bool> didLoad )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendConsumePoint( didLoad );
	}

	public void RequestFriendPresentHunt(int targetPlayerId, int huntTemplateID, int huntCardIndex, Action<bool> didLoad)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestFriendPresentHunt_(targetPlayerId, huntTemplateID, huntCardIndex, didLoad);
	}

	
	//==========================================================================
	class ListState
	{
		/// <summary>
		/// Starts as eCreate, the enum's zero value, so a new ListState clears the list on the
		/// first reply.
		/// </summary>
		EState m_State;
		
		enum EState {
			eCreate = 0,	// リストを消して描画
			eAdd = 1,
		}
		
		//----------------------------------------
		public ListState()
		{
			
		}
		
		//----------------------------------------
		public bool isListClear
		{
			get{ return (m_State == EState.eCreate); }
		}
		
		public void Create()
		{
			m_State = EState.eCreate;
		}
		
		public void Add()
		{
			m_State = EState.eAdd;
		}
		
		public void Reset()
		{
			Create();
		}
	}
	
	//==========================================================================
	class ListCount
	{
		/// <summary>
		/// Page size sent to the server and used in all page arithmetic.
		/// </summary>
		public const int ListMax = 40;
		int m_Total;
		
		public ListCount()
		{
			Page = 0;
		}
		
		//--------------------------------------------------------------------------
		public int Page{ get; set;}
		public int Total{ get{ return m_Total; } }
		/// <summary>
		/// More pages exist while the total exceeds the entries covered through the current page; a
		/// total of 80 on page 1 gives 80 &gt; 80, which is false.
		/// </summary>
		public bool isNext{ get{ return ( m_Total > ListMax*(Page+1) ); } }
		/// <summary>
		/// True for any page above 0.
		/// </summary>
		public bool isBack{ get{ return ( (ListMax * Page) > 0 ); } }
		
		//--------------------------------------------------------------------------
		public bool IsValidPage( int page )
		{
			if( page < 0 )
				return false;
			
			// A page is valid if its first index does not exceed the total. With a total of 85,
			// page 2 (index 80) passes and page 3 (index 120) fails; with a total of 80, page 2
			// still passes as an empty page.
			if( ( ListMax * page ) > m_Total )
				return false;
			
			return true;
		}

		public void SetTotal( int total )
		{
			m_Total = total;
		}
	}
}
