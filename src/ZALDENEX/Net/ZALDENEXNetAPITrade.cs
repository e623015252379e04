using System;
using ZALDENEX.Net;

/// <summary>The trade (card exchange) with another player.</summary>
public class ZALDENEXNetAPITrade
{
	public void RequestTradeGetList( int page, int count, Action<bool> didEnd )
	{
		ReqApiTradeGetList req = (ReqApiTradeGetList)NetCommand.REQ_API_TRADE_GET_LIST.ToRequest();
		req.page = page;
		req.count = count;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>The trade with that player, with its lists.</summary>
	public void RequestTradeGetInfo( int playerId, Action<bool> didEnd )
	{
		ReqApiTradeGetInfo req = (ReqApiTradeGetInfo)NetCommand.REQ_API_TRADE_GET_INFO.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Marks the trade with that player read.</summary>
	public void RequestTradeSetRead( int playerId, Action<bool> didEnd )
	{
		ReqApiTradeSetRead req = (ReqApiTradeSetRead)NetCommand.REQ_API_TRADE_SET_READ.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Withdraws one's own trade; its cards come back as a present.</summary>
	public void RequestTradeCancel( int playerId, Action<bool> didEnd )
	{
		ReqApiTradeCancel req = (ReqApiTradeCancel)NetCommand.REQ_API_TRADE_CANCEL.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Refuses the trade that player offers.</summary>
	public void RequestTradeRefuse( int playerId, Action<bool> didEnd )
	{
		ReqApiTradeRefuse req = (ReqApiTradeRefuse)NetCommand.REQ_API_TRADE_REFUSE.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Closes one's own trade once it is answered.</summary>
	public void RequestTradeEnd( int playerId, Action<bool> didEnd )
	{
		ReqApiTradeEnd req = (ReqApiTradeEnd)NetCommand.REQ_API_TRADE_END.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Accepts the partner's trade, giving the cards (unique ids) that answer its requests.</summary>
	public void RequestTradeGain( int playerId, int[] cardList, Action<bool> didEnd )
	{
		ReqApiTradeGain req = (ReqApiTradeGain)NetCommand.REQ_API_TRADE_GAIN.ToRequest();
		req.target_player_id = playerId;
		req.card_list = cardList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Offers the cards (unique ids) and the items of send for the requested cards (template ids) and the items of request; resend replaces one's own trade.</summary>
	public void RequestTradeSend( bool resend, int playerId, int[] cardList, int[] requestCardList, AttachmentEncoder send, AttachmentEncoder request, Action<bool> didEnd )
	{
		ReqApiTradeSend req = (ReqApiTradeSend)( resend ? NetCommand.REQ_API_TRADE_RESEND : NetCommand.REQ_API_TRADE_SEND ).ToRequest();
		req.target_player_id = playerId;
		req.card_list = cardList;
		req.request_card_list = requestCardList;
		req.item_list = send.ItemList;
		req.item_num_list = send.ItemNumList;
		req.request_item_list = request.ItemList;
		req.request_item_num_list = request.ItemNumList;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>Searches a trade partner by name (sent as Base64 of UTF-8).</summary>
	public void RequestTradeSearch( string name, Action<bool> didEnd )
	{
		ReqApiTradeSearch req = (ReqApiTradeSearch)NetCommand.REQ_API_TRADE_SEARCH.ToRequest();
		req.player_name = ZALDENEXNetAPI.StringToUTF8Base64( name );
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
