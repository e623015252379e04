/*
 * Builds each mail request from its NetCommand, fills the fields and hands it to
 * ZALDENEXNetAPI.Send, which reports the outcome to didEnd. Read and delete name a message by its
 * partner player id together with its register date, so both must come from the same MessageInfo;
 * send uses only the partner id. The list is paged by offset and count.
 */
using System;
using ZALDENEX.Net;

/// <summary>Mail. A message is named by its partner's player id and its register date.</summary>
public class ZALDENEXNetAPIMessage
{
	public void RequestGetMessageList( int offset, int count, Action<bool> didEnd )
	{
		ReqApiMessageGetList req = (ReqApiMessageGetList)NetCommand.REQ_API_MESSAGE_GET_LIST.ToRequest();
		req.offset = offset;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestSetReadMessage( MessageInfo info, Action<bool> didEnd )
	{
		ReqApiMessageSetRead req = (ReqApiMessageSetRead)NetCommand.REQ_API_MESSAGE_SET_READ.ToRequest();
		req.target_player_id = info.PlayerId;
		req.register_date = info.RegisterDate;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>subject and message are already Base64 of UTF-8.</summary>
	public void RequestSendMessage( MessageInfo info, string subject, string message, Action<bool> didEnd )
	{
		ReqApiMessageSend req = (ReqApiMessageSend)NetCommand.REQ_API_MESSAGE_SEND.ToRequest();
		req.target_player_id = info.PlayerId;
		// Subject and message go out unchanged: unlike the player search, this method does not
		// encode, so callers must encode both strings first.
		req.subject = subject;
		req.message = message;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestDeleteMessage( MessageInfo info, Action<bool> didEnd )
	{
		ReqApiMessageDelete req = (ReqApiMessageDelete)NetCommand.REQ_API_MESSAGE_DELETE.ToRequest();
		req.target_player_id = info.PlayerId;
		req.register_date = info.RegisterDate;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Searches players by name (sent as Base64 of UTF-8).</summary>
	public void RequestPlayerSearch( string name, Action<bool> didEnd )
	{
		ReqApiMessageSearch req = (ReqApiMessageSearch)NetCommand.REQ_API_MESSAGE_SEARCH.ToRequest();
		req.player_name = ZALDENEXNetAPI.StringToUTF8Base64( name );
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
