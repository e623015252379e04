using System;
using UnityEngine;

namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// One queued GET. MCNetManager starts it (a WWW), polls it each frame and, once it is done,
	/// calls the owner's callback; the WWW is disposed after the callback, so read WWW.bytes there.
	/// </summary>
	public class MCNetConnection
	{
		public string Tag { get; private set; }
		public int Priority { get; private set; }
		public string URL { get; private set; }
		public string DataType { get; private set; }
		public WWW WWW { get; private set; }

		private readonly Action<MCNetConnection> m_didEnd;

		public MCNetConnection( string tag, int priority, string url, string dataType, Action<MCNetConnection> didEnd )
		{
			Tag = tag;
			Priority = priority;
			URL = url;
			DataType = dataType;
			m_didEnd = didEnd;
		}

		public bool IsError { get { return WWW == null || !string.IsNullOrEmpty( WWW.error ); } }

		public bool IsDone { get { return WWW != null && WWW.isDone; } }

		public void Start()
		{
			WWW = new WWW( URL );
		}

		public void Stop()
		{
			if( WWW == null ) return;
			WWW.Dispose();
			WWW = null;
		}

		public void End()
		{
			if( IsError ) Debug.LogWarning( "[MCNetConnection] " + DataType + " GET failed: " + URL + " : " + ( WWW != null ? WWW.error : "stopped" ) );
			try
			{
				if( m_didEnd != null ) m_didEnd( this );
			}
			finally
			{
				Stop();
			}
		}
	}
}
