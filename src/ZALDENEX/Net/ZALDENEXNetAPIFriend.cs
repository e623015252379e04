/*
 * Wraps the friend requests: lists, answering and withdrawing requests, messages, search, cheers,
 * friend-point spending and sharing a hunt card. The FriendInfo overloads read only info.PlayerId,
 * and those for dispose and send forward to the int overloads. Each path ends in
 * ZALDENEXNetAPI.Send with the concrete ReqApi type cast from NetCommand.ToRequest.
 */
using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPIFriend
{
	/// <summary>
	/// page and count are sent unchecked, so a page of 0 or a count of 0 reaches the server as it
	/// is.
	/// </summary>
	public void RequestGetFriendList( int page, int count, Action<bool> didEnd )
	{
		ReqApiFriendGetList req = (ReqApiFriendGetList)NetCommand.REQ_API_FRIEND_GET_LIST.ToRequest();
		req.page = page;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>
	/// Uses the same page and count fields as RequestGetFriendList, on the friend request list
	/// command.
	/// </summary>
	public void RequestGetFriendRequestList( int page, int count, Action<bool> didEnd )
	{
		ReqApiFriendGetRequestList req = (ReqApiFriendGetRequestList)NetCommand.REQ_API_FRIEND_GET_REQUEST_LIST.ToRequest();
		req.page = page;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Ends a friendship.</summary>
	public void RequestDisposeFriend( FriendInfo info, Action<bool> didEnd )
	{
		// Reading info.PlayerId throws NullReferenceException when info is null.
		RequestDisposeFriend( info.PlayerId, didEnd );
	}

	public void RequestDisposeFriend( int playerId, Action<bool> didEnd )
	{
		ReqApiFriendDispose req = (ReqApiFriendDispose)NetCommand.REQ_API_FRIEND_DISPOSE.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Withdraws a friend request this player sent.</summary>
	public void RequestRemoveFriend( FriendInfo info, Action<bool> didEnd )
	{
		ReqApiFriendCancel req = (ReqApiFriendCancel)NetCommand.REQ_API_FRIEND_CANCEL.ToRequest();
		req.target_player_id = info.PlayerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Accepts (isPermit) or refuses a friend request.</summary>
	public void RequestAnswerFriend( FriendInfo info, bool isPermit, Action<bool> didEnd )
	{
		ReqApiFriendAnswer req = (ReqApiFriendAnswer)NetCommand.REQ_API_FRIEND_ANSWER.ToRequest();
		req.target_player_id = info.PlayerId;
		// isPermit is sent as is_permit, 1 or 0.
		req.is_permit = isPermit ? 1 : 0;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>msg is already Base64 of UTF-8.</summary>
	public void RequestSendFriend( FriendInfo info, string msg, Action<bool> didEnd )
	{
		// Unlike RequestFriendSearch, this method does not encode msg. Callers run the text
		// through ZALDENEXNetAPI.StringToUTF8Base64 first, so "hi" becomes "aGk=".
		RequestSendFriend( info.PlayerId, msg, didEnd );
	}

	public void RequestSendFriend( int playerId, string msg, Action<bool> didEnd )
	{
		ReqApiFriendSend req = (ReqApiFriendSend)NetCommand.REQ_API_FRIEND_SEND.ToRequest();
		req.target_player_id = playerId;
		req.message = msg;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Searches players by name (sent as Base64 of UTF-8).</summary>
	public void RequestFriendSearch( string name, Action<bool> didEnd )
	{
		ReqApiFriendSearch req = (ReqApiFriendSearch)NetCommand.REQ_API_FRIEND_SEARCH.ToRequest();
		// The name is encoded here, so callers pass plain text.
		req.player_name = ZALDENEXNetAPI.StringToUTF8Base64( name );
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestFriendSearchRecommended( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_FRIEND_SEARCH_RECOMMENDED.ToRequest(), didEnd );
	}

	public void RequestFriendCheer( int playerId, Action<bool> didEnd )
	{
		ReqApiFriendCheer req = (ReqApiFriendCheer)NetCommand.REQ_API_FRIEND_CHEER.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Spends friend points on the cheer gacha.</summary>
	public void RequestFriendConsumePoint( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_FRIEND_CONSUME_POINT.ToRequest(), didEnd );
	}

	/// <summary>Shares a card of the last hunt with a friend.</summary>
	public void RequestFriendPresentHunt_( int targetPlayerId, int huntTemplateID, int huntCardIndex, Action<bool> didEnd )
	{
		ReqApiFriendPresentHunt req = (ReqApiFriendPresentHunt)NetCommand.REQ_API_FRIEND_PRESENT_HUNT.ToRequest();
		req.target_player_id = targetPlayerId;
		req.hunt_template_id = huntTemplateID;
		req.hunt_card_index = huntCardIndex;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
