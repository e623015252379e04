using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPICoin
{
	/// <summary>Spends coins on one coin-shop item (tickets, medicine, card slots, ...).</summary>
	public void ReqestCoinConsume( int itemTemplateId, Action<bool> didEnd )
	{
		ReqApiCoinConsume req = (ReqApiCoinConsume)NetCommand.REQ_API_COIN_CONSUME.ToRequest();
		req.item_template_id = itemTemplateId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestCoinBonusEvent( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_COIN_BONUS_EVENT.ToRequest(), didEnd );
	}
}
