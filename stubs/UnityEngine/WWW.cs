// Stand-in for the Unity engine (headless): WWW, a real HTTP GET (HttpClient) or file read started on construction.
// The transfer runs on a background task; isDone turns true once the result is stored, and the main thread polls it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;
		long m_Received;
		long m_Expected = -1;
		AssetBundle m_Bundle;

		public WWW(string url)
		{
			m_Url = url;
			Engine.RequestStarted();
			Task.Run(delegate { return Run(url); });
		}

		async Task Run(string url)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = Uri.UnescapeDataString(url.Substring("file://".Length));
					if (!File.Exists(path)) m_Error = "Couldn't open file " + path;
					else m_Bytes = File.ReadAllBytes(path);
					return;
				}
				HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, url);
				using (HttpResponseMessage res = await s_Client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
				{
					m_Expected = res.Content.Headers.ContentLength ?? -1;
					MemoryStream ms = new MemoryStream();
					using (Stream s = await res.Content.ReadAsStreamAsync(m_Cancel.Token))
					{
						byte[] buf = new byte[81920];
						int n;
						while ((n = await s.ReadAsync(buf, 0, buf.Length, m_Cancel.Token)) > 0)
						{
							ms.Write(buf, 0, n);
							Interlocked.Add(ref m_Received, n);
						}
					}
					if (res.IsSuccessStatusCode) m_Bytes = ms.ToArray();
					else m_Error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = m_Cancel.IsCancellationRequested ? "Aborted" : e.Message;
			}
			finally
			{
				m_Done = true;
				Engine.RequestEnded();
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }

		public float progress
		{
			get
			{
				if (m_Done) return 1f;
				long got = Interlocked.Read(ref m_Received);
				return m_Expected > 0 ? Math.Min(0.99f, (float)got / m_Expected) : 0f;
			}
		}

		// Null while the request runs or when it succeeded; the status ("404 Not Found") or the failure otherwise.
		public string error { get { return m_Done ? m_Error : null; } }

		// Empty until the request is done, and when it failed.
		public byte[] bytes { get { return m_Done && m_Bytes != null ? m_Bytes : new byte[0]; } }

		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		// A new texture sized from the downloaded image on each read, as in Unity.
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Bytes != null && m_Bytes.Length > 0) m_Bundle = AssetBundle.LoadFromMemory(m_Bytes);
				return m_Bundle;
			}
		}

		// Aborts a request that is still running.
		public void Dispose()
		{
			if (!m_Done) m_Cancel.Cancel();
		}

		// Unity's form: spaces become '+', other reserved and non-ASCII characters %-escaped as UTF-8.
		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		public static string UnEscapeURL(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}
	}
}
