using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One exchange with the API server: the request going out and the response built from the
	/// reply bytes.
	/// </summary>
	public class NetRequest
	{
		private Action<NetResponse> m_didReceive;

		public ReqApiBase Api { get; private set; }
		public NetResponse Response { get; private set; }

		/// <summary>
		/// Fails while no API host is known (before VersionManager.ResolveAccessServer).
		/// didReceive is called with every response this request builds.
		/// </summary>
		public bool PrepareConnect( ReqApiBase api, Action<NetResponse> didReceive )
		{
			Api = api;
			m_didReceive = didReceive;
			return api != null && !string.IsNullOrEmpty( ZALDENEXApp.SharedInstance.VersionManager.ApiHost );
		}

		/// <summary>
		/// host null means the resolved API host. The URL is host + "/api/" + the command name
		/// without REQ_API_, lower case (REQ_API_USER_LOGIN: "/api/user_login").
		/// </summary>
		public NetConnectInfo CreateConnectInfo( string host )
		{
			if( host == null ) {
				host = ZALDENEXApp.SharedInstance.VersionManager.ApiHost;
			}
			string name = Api.Command.ToString().Substring( "REQ_API_".Length ).ToLower();
			return new NetConnectInfo( Api, host.TrimEnd( '/' ) + "/api/" + name );
		}

		/// <summary>
		/// null bytes (no reply) give a NETWORK_ERROR response.
		/// </summary>
		public NetResponse ReceiveResultFromHttps( byte[] bytes )
		{
			Response = new NetResponse( bytes );
			if( m_didReceive != null ) {
				m_didReceive( Response );
			}
			return Response;
		}
	}
}
