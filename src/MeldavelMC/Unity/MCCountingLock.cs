using System;

namespace MeldavelMC.Unity
{
	/// <summary>
	/// A lock taken by several users at once: each IsLock = true adds one, each IsLock = false
	/// takes one away, and the lock holds while the count is above zero. The callback hears every
	/// change between locked and unlocked.
	/// </summary>
	public class MCCountingLock
	{
		private int m_count;
		private readonly Action<bool> m_didChange;

		public MCCountingLock( Action<bool> didChange )
		{
			m_didChange = didChange;
		}

		public bool IsLock {
			get { return m_count > 0; }
			set {
				bool prev = IsLock;
				if( value ) m_count++;
				else if( m_count > 0 ) m_count--;
				if( prev != IsLock && m_didChange != null ) m_didChange( IsLock );
			}
		}

		/// <summary>
		/// Drops every holder at once and always reports unlocked, so it also works as a forced off.
		/// </summary>
		public void Reset()
		{
			m_count = 0;
			if( m_didChange != null ) m_didChange( false );
		}
	}
}
