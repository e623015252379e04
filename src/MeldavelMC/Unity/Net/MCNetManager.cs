using System;
using System.Collections.Generic;
using UnityEngine;

namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// Download queue for GET requests. Requests wait in priority order (first come first within a
	/// priority); at most MAX_CONNET_COUNT run at once. Stopping a tag drops its waiting and running
	/// requests without calling their callbacks.
	/// </summary>
	public class MCNetManager : MonoBehaviour
	{
		private static MCNetManager s_instance;

		/// <summary>
		/// Made on first use on its own object, kept across level loads.
		/// </summary>
		public static MCNetManager SharedInstance {
			get {
				if( s_instance == null ) new GameObject( "MCNetManager" ).AddComponent<MCNetManager>();
				return s_instance;
			}
		}

		public int MAX_CONNET_COUNT = 2;

		private readonly List<MCNetConnection> m_waitList = new List<MCNetConnection>();
		private readonly List<MCNetConnection> m_connectList = new List<MCNetConnection>();

		public void StartConnectGet( string tag, int priority, string url, string dataType, Action<MCNetConnection> didEnd )
		{
			int index = m_waitList.FindIndex( c => c.Priority < priority );
			m_waitList.Insert( index < 0 ? m_waitList.Count : index, new MCNetConnection( tag, priority, url, dataType, didEnd ) );
			StartWaiting();
		}

		public void StopForTag( string tag )
		{
			m_waitList.RemoveAll( c => c.Tag == tag );
			foreach( MCNetConnection con in m_connectList.FindAll( c => c.Tag == tag ) )
			{
				m_connectList.Remove( con );
				con.Stop();
			}
		}

		public void StopAll()
		{
			m_waitList.Clear();
			foreach( MCNetConnection con in m_connectList ) con.Stop();
			m_connectList.Clear();
		}

		void Awake()
		{
			if( s_instance != null && s_instance != this )
			{
				Destroy( this );
				return;
			}
			s_instance = this;
			DontDestroyOnLoad( gameObject );
		}

		void OnDestroy()
		{
			if( s_instance != this ) return;
			StopAll();
			s_instance = null;
		}

		void Update()
		{
			// A callback may start or stop requests, so the running list is walked on a copy.
			foreach( MCNetConnection con in m_connectList.ToArray() )
			{
				if( !con.IsDone || !m_connectList.Contains( con ) ) continue;
				m_connectList.Remove( con );
				try
				{
					con.End();
				}
				catch( Exception e )
				{
					Debug.LogException( e );
				}
			}
			StartWaiting();
		}

		private void StartWaiting()
		{
			while( m_waitList.Count > 0 && m_connectList.Count < MAX_CONNET_COUNT )
			{
				MCNetConnection con = m_waitList[ 0 ];
				m_waitList.RemoveAt( 0 );
				m_connectList.Add( con );
				con.Start();
			}
		}
	}
}
