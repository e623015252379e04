using System;
using System.Collections.Generic;
using System.Text;
using ZALDENEX.Net;

/// <summary>
/// The API wrappers, one sub-API per area. Each wrapper builds its request and sends it; the
/// reply reaches the game state through NetCommandApply before the wrapper's callback runs.
/// </summary>
public class ZALDENEXNetAPI
{
	private List<NetCommand> m_skipConnect = new List<NetCommand>();

	public ZALDENEXNetAPI()
	{
		Login = new ZALDENEXNetAPILogin();
		Player = new ZALDENEXNetAPIPlayer();
		Hunt = new ZALDENEXNetAPIHunt();
		Colosseum = new ZALDENEXNetAPIColosseum();
		Card = new ZALDENEXNetAPICard();
		Item = new ZALDENEXNetAPIItem();
		Equip = new ZALDENEXNetAPIEquip();
		Coin = new ZALDENEXNetAPICoin();
		Friend = new ZALDENEXNetAPIFriend();
		Message = new ZALDENEXNetAPIMessage();
		Present = new ZALDENEXNetAPIPresent();
		Campaign = new ZALDENEXNetAPICampaign();
		Icon = new ZALDENEXNetAPIIcon();
		Collection = new ZALDENEXNetAPICollection();
		Trade = new ZALDENEXNetAPITrade();
	}

	public ZALDENEXNetAPILogin Login { get; private set; }
	public ZALDENEXNetAPIPlayer Player { get; private set; }
	public ZALDENEXNetAPIHunt Hunt { get; private set; }
	public ZALDENEXNetAPIColosseum Colosseum { get; private set; }
	public ZALDENEXNetAPICard Card { get; private set; }
	public ZALDENEXNetAPIItem Item { get; private set; }
	public ZALDENEXNetAPIEquip Equip { get; private set; }
	public ZALDENEXNetAPICoin Coin { get; private set; }
	public ZALDENEXNetAPIFriend Friend { get; private set; }
	public ZALDENEXNetAPIMessage Message { get; private set; }
	public ZALDENEXNetAPIPresent Present { get; private set; }
	public ZALDENEXNetAPICampaign Campaign { get; private set; }
	public ZALDENEXNetAPIIcon Icon { get; private set; }
	public ZALDENEXNetAPICollection Collection { get; private set; }
	public ZALDENEXNetAPITrade Trade { get; private set; }

	/// <summary>
	/// The next request of this command is not counted as a running connection (it neither holds
	/// ZALDENEXNetManager.IsReady nor shows the loading view).
	/// </summary>
	public void SkipConnect( NetCommand cmd )
	{
		m_skipConnect.Add( cmd );
	}

	/// <summary>True once for each SkipConnect of the command.</summary>
	public bool ConsumeSkip( NetCommand cmd )
	{
		return m_skipConnect.Remove( cmd );
	}

	/// <summary>User text goes to the server as Base64 of its UTF-8 bytes.</summary>
	public static string StringToUTF8Base64( string text )
	{
		return Convert.ToBase64String( Encoding.UTF8.GetBytes( text ) );
	}

	public static string UTF8Base64ToString( string base64 )
	{
		return Encoding.UTF8.GetString( Convert.FromBase64String( base64 ) );
	}

	/// <summary>Sends the request; didEnd (may be null) gets true on success.</summary>
	public static void Send( ReqApiBase req, Action<bool> didEnd )
	{
		req.ConnectToServer( res => {
			if( didEnd != null ) {
				didEnd( !res.IsError );
			}
		} );
	}
}
