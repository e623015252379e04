/*
 * Wraps the arena requests. Each fills the concrete request from NetCommand.ToRequest and passes
 * it to ZALDENEXNetAPI.Send, so didEnd gets true when the reply has no error.
 */
using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPIColosseum
{
	/// <summary>The arena state; isUpdate is passed on to the server (is_update 1/0).</summary>
	public void RequestColosseumGet( bool isUpdate, Action<bool> didEnd )
	{
		ReqApiColosseumGet req = (ReqApiColosseumGet)NetCommand.REQ_API_COLOSSEUM_GET.ToRequest();
		req.is_update = isUpdate ? 1 : 0;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	public void RequestColosseumJoin( int colosseumId, int leagueIndex, Action<bool> didEnd )
	{
		ReqApiColosseumJoin req = (ReqApiColosseumJoin)NetCommand.REQ_API_COLOSSEUM_JOIN.ToRequest();
		req.colosseum_id = colosseumId;
		req.league_index = leagueIndex;
		ZALDENEXNetAPI.Send( req, didEnd );
	}

	/// <summary>
	/// colosseumId, leagueIndex and sessionIndex go to the server unchanged. The reply's result
	/// code reaches didEnd only as a bool.
	/// </summary>
	public void RequestColosseumBattle( int colosseumId, int leagueIndex, int sessionIndex, Action<bool> didEnd )
	{
		ReqApiColosseumBattle req = (ReqApiColosseumBattle)NetCommand.REQ_API_COLOSSEUM_BATTLE.ToRequest();
		req.colosseum_id = colosseumId;
		req.league_index = leagueIndex;
		req.session_index = sessionIndex;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
