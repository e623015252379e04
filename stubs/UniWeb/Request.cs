// Stand-in for the UniWeb HTTP plug-in: sends the request with HttpClient on a background task; the caller polls isDone each frame.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UniWeb.HTTP
{
	public class Request
	{
		private static readonly HttpClient ms_Client = new HttpClient();

		private string m_Method;
		private string m_Url;
		private Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		private CancellationTokenSource m_Cancel = new CancellationTokenSource();
		private volatile bool m_IsDone;
		private int m_SendFrame;

		public byte[] bytes;

		public Request( string method, string url )
		{
			m_Method = method;
			m_Url = url;
		}

		/// <summary>True once a response arrived or the send failed (see exception).
		/// As the plug-in's transfer thread, never already done in the frame that sent it.</summary>
		public bool isDone { get { return m_IsDone && UnityEngine.Time.frameCount > m_SendFrame; } }

		public Exception exception { get; private set; }

		public Response response { get; private set; }

		public void SetHeader( string name, string value )
		{
			m_Headers[name] = value;
		}

		public void Send()
		{
			HttpRequestMessage msg = new HttpRequestMessage( new HttpMethod( m_Method ), m_Url );
			if( bytes != null ) {
				msg.Content = new ByteArrayContent( bytes );
			}
			// Content headers (Content-Type) are refused by the message and go on the content.
			foreach( KeyValuePair<string, string> h in m_Headers ) {
				if( !msg.Headers.TryAddWithoutValidation( h.Key, h.Value ) && msg.Content != null ) {
					msg.Content.Headers.TryAddWithoutValidation( h.Key, h.Value );
				}
			}
			m_SendFrame = UnityEngine.Time.frameCount;
			UnityEngine.Engine.RequestStarted();
			Task.Run( async () => {
				try {
					using( HttpResponseMessage res = await ms_Client.SendAsync( msg, m_Cancel.Token ) ) {
						response = new Response( (int)res.StatusCode, await res.Content.ReadAsByteArrayAsync() );
					}
				} catch( Exception e ) {
					exception = e;
				}
				m_IsDone = true;
				UnityEngine.Engine.RequestEnded();
			} );
		}

		public void Abort()
		{
			m_Cancel.Cancel();
		}
	}
}
