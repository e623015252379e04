using System;
using System.Text;
using ZALDENEX.Net;

// Global, so that files naming ZALDENEX.Net.NetCommand without importing the namespace see it.
public static class NetCommandExtensions
{
	/// <summary>
	/// Makes the request class of a command: REQ_API_USER_LOGIN gives ReqApiUserLogin. The
	/// common fields are filled in.
	/// </summary>
	public static ReqApiBase ToRequest( this NetCommand cmd )
	{
		StringBuilder name = new StringBuilder( "ZALDENEX.Net.ReqApi" );
		foreach( string word in cmd.ToString().Substring( "REQ_API_".Length ).Split( '_' ) ) {
			name.Append( word.Substring( 0, 1 ) ).Append( word.Substring( 1 ).ToLower() );
		}
		ReqApiBase req = (ReqApiBase)Activator.CreateInstance( Type.GetType( name.ToString() ) );
		req.Command = cmd;
		req.account_id = ZALDENEXApp.SharedInstance.LocalData.Login.EncryptedAccountID;
		req.app_version = ZALDENEXApp.SharedInstance.VersionManager.AppVersion;
		return req;
	}
}
