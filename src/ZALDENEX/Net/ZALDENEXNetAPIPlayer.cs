using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPIPlayer
{
	/// <summary>Advances the server's tutorial revision by one.</summary>
	public void RequestPlayerIncrementTutorial( Action<bool> didEnd )
	{
		ZALDENEXNetAPI.Send( NetCommand.REQ_API_PLAYER_INCREMENT_TUTORIAL.ToRequest(), didEnd );
	}

	/// <summary>The status of a player (own or other).</summary>
	public void RequestPlayerGetStatus( int playerId, Action<bool> didEnd )
	{
		ReqApiPlayerGetStatus req = (ReqApiPlayerGetStatus)NetCommand.REQ_API_PLAYER_GET_STATUS.ToRequest();
		req.target_player_id = playerId;
		ZALDENEXNetAPI.Send( req, didEnd );
	}
}
