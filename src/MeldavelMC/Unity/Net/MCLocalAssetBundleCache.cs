using System;
using System.Collections;
using System.IO;
using System.Threading;
using UnityEngine;

namespace MeldavelMC.Unity.Net
{
	/// <summary>
	/// Asset bundles stored as saveDir/id.dat by the pack storages. Loaded bundles stay in a small
	/// memory cache (memCapacity bundles) until MemoryClear/MemoryRemove unload them; the assets
	/// taken from a bundle survive the unload. The load coroutines report (bundle, bError).
	/// </summary>
	public class MCLocalAssetBundleCache
	{
		public delegate void DidLoadDelegate( AssetBundle asset, bool bError );

		private const string FILE_EXTENSION = ".dat";

		private readonly string m_saveDir;
		private readonly BundleLRUCache m_memoryCache;

		public MCLocalAssetBundleCache( string saveDir, uint memCapacity, bool gcCollectLock )
		{
			m_saveDir = saveDir;
			m_memoryCache = new BundleLRUCache( memCapacity, gcCollectLock );
		}

		public bool IsExist( string id )
		{
			return File.Exists( ToFilePath( id ) );
		}

		/// <summary>
		/// Reads the bundle a frame after the request, so a burst of requests is spread over frames.
		/// </summary>
		public IEnumerator Load( string id, DidLoadDelegate didLoad )
		{
			if( DidLoadFromMemory( id, didLoad ) ) yield break;
			yield return null;
			DidLoadBundle( id, IsExist( id ) ? AssetBundle.LoadFromFile( ToFilePath( id ) ) : null, didLoad );
		}

		/// <summary>
		/// Reports within the same frame.
		/// </summary>
		public IEnumerator SyncLoad( string id, DidLoadDelegate didLoad )
		{
			if( DidLoadFromMemory( id, didLoad ) ) yield break;
			DidLoadBundle( id, IsExist( id ) ? AssetBundle.LoadFromFile( ToFilePath( id ) ) : null, didLoad );
		}

		/// <summary>
		/// Reads the file on a worker thread while frames go on; the bundle is made on the main thread.
		/// </summary>
		public IEnumerator ThreadLoad( string id, DidLoadDelegate didLoad )
		{
			if( DidLoadFromMemory( id, didLoad ) ) yield break;

			string path = ToFilePath( id );
			byte[] data = null;
			Thread reader = new Thread( () => {
				try { data = File.ReadAllBytes( path ); }
				catch( Exception e ) { Debug.LogWarning( "[MCLocalAssetBundleCache] " + e.Message ); }
			} );
			reader.Start();
			while( reader.IsAlive ) yield return null;
			reader.Join();

			DidLoadBundle( id, data != null ? AssetBundle.LoadFromMemory( data ) : null, didLoad );
		}

		public void MemoryClear()
		{
			m_memoryCache.Clear();
		}

		public void MemoryRemove( string id )
		{
			m_memoryCache.Remove( id, true );
		}

		/// <summary>
		/// Unloads everything and deletes the bundle files; the folder itself stays.
		/// </summary>
		public void Clear()
		{
			MemoryClear();
			if( !Directory.Exists( m_saveDir ) ) return;
			foreach( string file in Directory.GetFiles( m_saveDir, "*" + FILE_EXTENSION ) ) File.Delete( file );
		}

		private string ToFilePath( string id )
		{
			return m_saveDir + "/" + id + FILE_EXTENSION;
		}

		private bool DidLoadFromMemory( string id, DidLoadDelegate didLoad )
		{
			if( !m_memoryCache.Exist( id ) ) return false;
			didLoad( m_memoryCache[ id ], false );
			return true;
		}

		private void DidLoadBundle( string id, AssetBundle bundle, DidLoadDelegate didLoad )
		{
			if( bundle == null )
			{
				didLoad( null, true );
				return;
			}
			m_memoryCache.Add( id, bundle );
			didLoad( bundle, false );
		}

		private sealed class BundleLRUCache : MCLRUCache<string, AssetBundle>
		{
			public BundleLRUCache( uint capacity, bool gcCollectLock ) : base( capacity, gcCollectLock ) {}

			protected override void DisposeItem( CacheItem item )
			{
				if( item.Value != null ) item.Value.Unload( false );
				item.Dispose();
			}
		}
	}
}
