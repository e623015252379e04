/*
 * Loads UIAtlas prefabs out of locally stored asset bundles, one at a time. Load answers at once
 * from the in-memory atlas cache and otherwise queues the request. Update takes at most one
 * request per frame, and only while no load is running. LoadInternal reads the bundle through the
 * storage cache, takes the UIAtlas from its first prefab, stores it in the memory cache and calls
 * back. Init must run before loading or clearing, because both caches are created there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

using ZALDENEX.Net;

public class AttributeIconAtlasManager : ResourceManagerBase
{
	protected class LoadInfo
	{
		public string FileName;
		public Action<UIAtlas> DidLoadDelegate;
	}
	protected readonly List< LoadInfo > m_loadQueue = new List<LoadInfo>();

	private bool m_bLoading;
	private UIAtlasLRUCache m_memoryCache;
	
	protected AttributeIconAtlasManager()
	{}

	public void Init( string saveDir, uint memCapacity )
	{
		m_memoryCache = new UIAtlasLRUCache( memCapacity, GC_COLLECT_LOCK );
		m_storageCache = new MCLocalAssetBundleCache( saveDir, 1, GC_COLLECT_LOCK );
	}
	
	public virtual void ClearMemCache()
	{
		m_memoryCache.Clear();
		m_storageCache.MemoryClear();
	}
	
	public void ClearMemCache( string key )
	{
		m_memoryCache.Remove( key, true );
		m_storageCache.MemoryRemove( key );
	}
	
	public virtual void ClearAll()
	{
		StopLoad();
		m_memoryCache.Clear();
		m_storageCache.Clear();
	}
	
	public void StopLoad()
	{
		MCNetManager.SharedInstance.StopForTag( NET_TAG );
		m_loadQueue.Clear();
		m_bLoading = false;
	}

	public void Load( string imgID, Action<UIAtlas> didLoad )
	{
		if (m_memoryCache.Exist( imgID ))
		{
			didLoad( m_memoryCache[ imgID ] );
			return;
		}

		// On a cache miss the request is only queued; its callback runs from a later Update, not
		// inside this call.
		m_loadQueue.Enqueue( new LoadInfo(){ FileName = imgID, DidLoadDelegate = didLoad } );
	}

	protected virtual string	NET_TAG						{ get { return "AttributeIconAtlas"; } }

	//-------------------------------------------------------------//
	//-------------------------------------------------------------//
	//-------------------------------------------------------------//
	void Update()
	{
		if( m_bLoading ) { return; }
		if( m_loadQueue.Count <= 0 ) { return; }

		// The cache is checked again here because an earlier queued request for the same file may
		// have filled it in the meantime.
		LoadInfo info = m_loadQueue.Dequeue();
		
		// キャッシュにあったら...
		if (m_memoryCache.Exist( info.FileName ))
		{
			info.DidLoadDelegate( m_memoryCache[ info.FileName ] );
			return;
		}
		
		m_bLoading = true;
		// The wrapper clears m_bLoading after the callback, so the next queued request starts only
		// after this one has called back. This includes the null results on errors.
		LoadInternal( info.FileName,
			( UIAtlas tex )=>{ info.DidLoadDelegate( tex ); m_bLoading = false;}
			);
	}
	
	void LoadInternal( string fileName, Action<UIAtlas> didLoad )
	{
		if( !m_storageCache.IsExist(fileName) )
		{
			Debug.LogError( "[AttributeIconAtlasManager] No File!! : " + fileName );
			didLoad( null );
			return;
		}

		bool isMcdlFile = false;
		StorageCacheLoad( fileName,
		                  delegate( AssetBundle asset, bool bError ) {
				if( bError )
				{
					Debug.LogError( "[AttributeIconAtlasManager] Load Error!!" );
					didLoad( null );
					return;
				}

				string[] assetPath = asset.GetAllAssetNames();
				GameObject game = null;
				for( int i = 0; i < assetPath.Length; i++ )
				{
					if( assetPath[ i ].IndexOf( ".prefab" ) >= 0 )
					{
						game = asset.LoadAsset<GameObject>( assetPath[ i ] );
						break;
					}
				}

				// The atlas is null when the bundle has no ".prefab" asset, and that null is still
				// cached under fileName.
				UIAtlas atlas = ( game != null ) ? game.GetComponent< UIAtlas >() : null;

				m_memoryCache.Add( fileName, atlas );
				// Once the atlas is in the memory cache, the bundle data held by the storage cache
				// is dropped.
				m_storageCache.MemoryClear();

				didLoad( m_memoryCache[ fileName ] );
			}
		, isMcdlFile
		);
    }
}
