using System.Collections.Generic;

namespace MeldavelMC.Unity
{
	/// <summary>
	/// Keeps at most capacity items (at least one); adding to a full cache first disposes the least
	/// recently added or read item. Subclasses decide in DisposeItem what happens to a dropped
	/// value. Unless gcCollectLock is set, a collection runs after items are disposed.
	/// </summary>
	public abstract class MCLRUCache<K, V>
	{
		public class CacheItem
		{
			public K Key { get; private set; }
			public V Value { get; private set; }

			public CacheItem( K key, V value )
			{
				Key = key;
				Value = value;
			}

			/// <summary>
			/// Drops the reference to the value.
			/// </summary>
			public void Dispose()
			{
				Value = default( V );
			}
		}

		private readonly uint m_capacity;
		private readonly bool m_gcCollectLock;
		// Most recently used first.
		private readonly LinkedList<CacheItem> m_order = new LinkedList<CacheItem>();
		private readonly Dictionary<K, LinkedListNode<CacheItem>> m_nodes = new Dictionary<K, LinkedListNode<CacheItem>>();

		protected MCLRUCache( uint capacity, bool gcCollectLock )
		{
			m_capacity = capacity;
			m_gcCollectLock = gcCollectLock;
		}

		protected abstract void DisposeItem( CacheItem item );

		public int Count { get { return m_nodes.Count; } }

		/// <summary>
		/// A copy, so the cache may be changed while it is walked.
		/// </summary>
		public IEnumerable<K> Keys { get { return new List<K>( m_nodes.Keys ); } }

		/// <summary>
		/// Reading marks the item as most recently used.
		/// </summary>
		public V this[ K key ] {
			get {
				LinkedListNode<CacheItem> node = m_nodes[ key ];
				m_order.Remove( node );
				m_order.AddFirst( node );
				return node.Value.Value;
			}
		}

		public bool Exist( K key )
		{
			return m_nodes.ContainsKey( key );
		}

		public void Add( K key, V value )
		{
			bool bDisposed = m_nodes.ContainsKey( key );
			if( bDisposed ) Drop( m_nodes[ key ] );
			while( m_nodes.Count > 0 && m_nodes.Count >= m_capacity )
			{
				Drop( m_order.Last );
				bDisposed = true;
			}
			m_nodes[ key ] = m_order.AddFirst( new CacheItem( key, value ) );
			if( bDisposed ) Collect();
		}

		/// <summary>
		/// With dispose false the item leaves the cache without going through DisposeItem.
		/// </summary>
		public void Remove( K key, bool dispose )
		{
			LinkedListNode<CacheItem> node;
			if( !m_nodes.TryGetValue( key, out node ) ) return;
			if( !dispose )
			{
				m_nodes.Remove( key );
				m_order.Remove( node );
				return;
			}
			Drop( node );
			Collect();
		}

		public void Clear()
		{
			if( m_nodes.Count == 0 ) return;
			while( m_order.Count > 0 ) Drop( m_order.First );
			Collect();
		}

		private void Drop( LinkedListNode<CacheItem> node )
		{
			m_nodes.Remove( node.Value.Key );
			m_order.Remove( node );
			DisposeItem( node.Value );
		}

		private void Collect()
		{
			if( !m_gcCollectLock ) Memory.GCCollect();
		}
	}
}
