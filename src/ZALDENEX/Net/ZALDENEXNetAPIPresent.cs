/*
 * Each present-box request is built from its NetCommand, filled and passed to ZALDENEXNetAPI.Send
 * with didEnd. The list is paged by page number and count. A gain always goes out as an index
 * list.
 */
using System;
using ZALDENEX.Net;

/// <summary>The present (gift) box.</summary>
public class ZALDENEXNetAPIPresent
{
	public void RequestPresentGetList( int page, int count, Action<bool> didEnd )
	{
		ReqApiPresentGetList req = (ReqApiPresentGetList)NetCommand.REQ_API_PRESENT_GET_LIST.ToRequest();
		req.page = page;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestPresentGetInfo( int presentIndex, Action<bool> didEnd )
	{
		ReqApiPresentGetInfo req = (ReqApiPresentGetInfo)NetCommand.REQ_API_PRESENT_GET_INFO.ToRequest();
		req.present_index = presentIndex;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestPresentGain( int presentIndex, Action<bool> didEnd )
	{
		// A single index becomes { presentIndex }, so the server gets the same request as a batch
		// of one.
		RequestPresentGain( new int[] { presentIndex }, didEnd );
	}

	public void RequestPresentGain( int[] presentIndexList, Action<bool> didEnd )
	{
		ReqApiPresentGain req = (ReqApiPresentGain)NetCommand.REQ_API_PRESENT_GAIN.ToRequest();
		req.present_index_list = presentIndexList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Sends a present with the attachments in encode; msg is sent as Base64 of UTF-8.</summary>
	public void RequestPresentSend( int playerId, string msg, AttachmentEncoder encode, Action<bool> didEnd )
	{
		ReqApiPresentSend req = (ReqApiPresentSend)NetCommand.REQ_API_PRESENT_SEND.ToRequest();
		req.target_player_id = playerId;
		req.message = ZALDENEXNetAPI.StringToUTF8Base64( msg );
		// Cards, item ids and item counts all come from the encoder; item_list and item_num_list
		// are sent side by side.
		req.card_list = encode.CardList;
		req.item_list = encode.ItemList;
		req.item_num_list = encode.ItemNumList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
