using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZALDENEXTests
{
	/// <summary>
	/// A small HTTP listener on 127.0.0.1 for tests that talk to one: the handler answers each
	/// request (path, body) with a status and bytes, after an optional delay.
	/// </summary>
	public sealed class Loopback : IDisposable
	{
		public delegate byte[] Handler( string path, byte[] body, ref int status, ref int delayMs );

		readonly HttpListener m_Listener = new HttpListener();
		readonly Handler m_Handler;
		int m_Active, m_MaxActive, m_Count;

		public string Url { get; private set; }
		public int MaxActive { get { return m_MaxActive; } }
		public int Count { get { return m_Count; } }

		public Loopback( Handler handler )
		{
			m_Handler = handler;
			// Binding to port 0 lets the OS pick a free port, and the probe is stopped so the
			// listener can take it.
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port + "/";
			m_Listener.Prefixes.Add( Url );
			m_Listener.Start();
			Task.Run( Loop );
		}

		async Task Loop()
		{
			while( m_Listener.IsListening )
			{
				HttpListenerContext ctx;
				try { ctx = await m_Listener.GetContextAsync(); }
				catch( Exception ) { return; }
				// The answer is not awaited, so a delayed answer does not hold back the next
				// request, and MaxActive can exceed 1.
				_ = Task.Run( () => Answer( ctx ) );
			}
		}

		async Task Answer( HttpListenerContext ctx )
		{
			Interlocked.Increment( ref m_Count );
			int now = Interlocked.Increment( ref m_Active );
			int max;
			// This raises m_MaxActive to now unless another task already set it higher, retrying
			// when a race is lost; for example, with max 2 and now 3 it sets 3.
			while( now > ( max = m_MaxActive ) && Interlocked.CompareExchange( ref m_MaxActive, now, max ) != max ) { }
			try
			{
				System.IO.MemoryStream body = new System.IO.MemoryStream();
				ctx.Request.InputStream.CopyTo( body );
				int status = 200, delay = 0;
				byte[] reply = m_Handler( ctx.Request.Url.AbsolutePath, body.ToArray(), ref status, ref delay );
				if( delay > 0 ) await Task.Delay( delay );
				ctx.Response.StatusCode = status;
				ctx.Response.OutputStream.Write( reply, 0, reply.Length );
				ctx.Response.Close();
			}
			catch( Exception ) { }
			finally { Interlocked.Decrement( ref m_Active ); }
		}

		public void Dispose()
		{
			m_Listener.Close();
		}
	}
}
