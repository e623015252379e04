// Stand-in for the game's server: a plain HTTP server on the loopback address and a free port, for the host and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MsgPack;

namespace ZALDENEXServer
{
	/// <summary>
	/// GET &lt;Url&gt; (the boot URL): the version table; GET /cdn/...: the file host; POST /api/&lt;command&gt;: the API.
	/// Requests are answered one at a time on the server's own thread.
	/// </summary>
	public class GameServer
	{
		private HttpListener m_listener;
		private Thread m_thread;
		private ServerData m_data;
		private FileHost m_files;
		private ApiHandler m_api;

		private GameServer()
		{
		}

		/// <summary>Starts a server on the data folder shipped beside this assembly.</summary>
		public static GameServer Start()
		{
			return Start( Path.Combine( Path.GetDirectoryName( typeof( GameServer ).Assembly.Location ), "data" ) );
		}

		public static GameServer Start( string dataDir )
		{
			GameServer server = new GameServer();
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
			probe.Stop();
			string host = "http://" + IPAddress.Loopback + ":" + port;
			server.BaseUrl = host + "/";
			server.m_data = new ServerData( dataDir, host );
			server.m_files = new FileHost( server.m_data );
			server.State = ServerState.Load( Path.Combine( StateDir(), "state.json" ) );
			server.m_api = new ApiHandler( server.m_data, server.State );
			server.m_listener = new HttpListener();
			server.m_listener.Prefixes.Add( server.BaseUrl );
			server.m_listener.Start();
			server.m_thread = new Thread( server.Run ) { IsBackground = true, Name = "GameServer" };
			server.m_thread.Start();
			return server;
		}

		/// <summary>
		/// The folder of the state file: the setting ZALDENEX_SERVER_DIR, by default "server" in the client's data folder
		/// (the setting ZALDENEX_DATA_DIR, by default ~/.zaldenex).
		/// </summary>
		private static string StateDir()
		{
			string dir = Environment.GetEnvironmentVariable( "ZALDENEX_SERVER_DIR" );
			if( !string.IsNullOrEmpty( dir ) ) {
				return dir;
			}
			string root = Environment.GetEnvironmentVariable( "ZALDENEX_DATA_DIR" );
			if( string.IsNullOrEmpty( root ) ) {
				root = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.UserProfile ), ".zaldenex" );
			}
			return Path.Combine( root, "server" );
		}

		/// <summary>The server's address, ending in "/".</summary>
		public string BaseUrl { get; private set; }

		/// <summary>The boot URL (the setting ZALDENEX_BOOT_URL).</summary>
		public string Url { get { return BaseUrl + "boot"; } }

		public ServerState State { get; private set; }

		/// <summary>The tables and settings it serves (a test may move a row's dates).</summary>
		public ServerData Data { get { return m_data; } }

		/// <summary>Closes the server; requests after this fail as on a lost connection.</summary>
		public void Stop()
		{
			if( m_listener == null ) {
				return;
			}
			m_listener.Close();
			m_listener = null;
			m_thread.Join();
		}

		private void Run()
		{
			HttpListener listener = m_listener;
			while( true ) {
				HttpListenerContext context;
				try {
					context = listener.GetContext();
				} catch( HttpListenerException ) {
					return;
				} catch( ObjectDisposedException ) {
					return;
				} catch( InvalidOperationException ) {
					return;
				}
				try {
					Answer( context );
				} catch( Exception e ) {
					Console.Error.WriteLine( "GameServer: " + context.Request.Url.AbsolutePath + ": " + e );
					Reply( context, 500, new byte[0] );
				}
			}
		}

		private void Answer( HttpListenerContext context )
		{
			string[] path = context.Request.Url.AbsolutePath.Trim( '/' ).Split( '/' );
			string method = context.Request.HttpMethod;
			byte[] body = null;
			if( method == "GET" && path.Length == 1 && path[0] == "boot" ) {
				body = new BoxingPacker().Pack( m_data.Rows( "Tm_version_list" ) );
			} else if( method == "GET" && path[0] == "cdn" ) {
				string[] file = new string[path.Length - 1];
				Array.Copy( path, 1, file, 0, file.Length );
				body = m_files.Get( file );
			} else if( method == "POST" && path.Length == 2 && path[0] == "api" ) {
				body = m_api.Handle( path[1], ReadForm( context.Request ) );
			}
			Reply( context, ( body != null ) ? 200 : 404, body ?? new byte[0] );
		}

		/// <summary>application/x-www-form-urlencoded: name=value pairs joined by '&amp;', each value escaped once.</summary>
		private static Dictionary<string, string> ReadForm( HttpListenerRequest request )
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			using( StreamReader reader = new StreamReader( request.InputStream ) ) {
				foreach( string pair in reader.ReadToEnd().Split( '&' ) ) {
					int eq = pair.IndexOf( '=' );
					if( eq > 0 ) {
						form[pair.Substring( 0, eq )] = Uri.UnescapeDataString( pair.Substring( eq + 1 ) );
					}
				}
			}
			return form;
		}

		private static void Reply( HttpListenerContext context, int status, byte[] body )
		{
			try {
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/octet-stream";
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write( body, 0, body.Length );
				context.Response.Close();
			} catch( HttpListenerException ) {
				// the client went away
			} catch( ObjectDisposedException ) {
				// the server was stopped while answering
			} catch( InvalidOperationException ) {
				// the answer was already under way when the reply failed
			}
		}
	}
}
