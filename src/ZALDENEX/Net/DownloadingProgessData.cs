using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// Counts the files boot has to download and those done; DidChangeEvent follows every change.
	/// </summary>
	public class DownloadingProgessData
	{
		private int m_needNum;
		private int m_endNum;

		public event Action<DownloadingProgessData> DidChangeEvent;

		public bool IsNeedDownlaoding { get { return m_needNum > 0; } }

		public int LeftFileNum { get { return Math.Max( 0, m_needNum - m_endNum ); } }

		/// <summary>0 to 1; 1 when nothing has to be downloaded.</summary>
		public float ProgressValue
		{
			get { return ( m_needNum == 0 ) ? 1.0f : Math.Min( 1.0f, (float)m_endNum / m_needNum ); }
		}

		public void AddNeedDownlaodNum( int num )
		{
			m_needNum += num;
			SendChangeEvent();
		}

		public void AddDownloadEndNum( int num )
		{
			m_endNum += num;
			SendChangeEvent();
		}

		/// <summary>
		/// Progress measured against the most files ever left (kept across reboots by the caller),
		/// so a boot after an interrupted one goes on from where its bar stood: 40 left then, 10
		/// left now gives 0.75.
		/// </summary>
		public float ProgressValueRetryed( int maxLeftFileNum )
		{
			if( maxLeftFileNum <= 0 ) {
				return 1.0f;
			}
			return Math.Max( 0.0f, 1.0f - (float)LeftFileNum / maxLeftFileNum );
		}

		private void SendChangeEvent()
		{
			if( DidChangeEvent != null ) {
				DidChangeEvent( this );
			}
		}
	}
}
