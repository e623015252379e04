/*
 * Base for resource managers that hold a local asset bundle cache. StorageCacheLoad runs one of
 * the cache's Load, ThreadLoad or SyncLoad routines as a coroutine on this component. Subclasses
 * must assign m_storageCache before they load anything.
 */
using UnityEngine;

using ZALDENEX.Net;


public class ResourceManagerBase : MonoBehaviour
{
	public enum LoadType
	{
		Coroutin		,
		Thread			,
		Sync			,
	}

	protected static bool	GC_COLLECT_LOCK			= true;

	protected MeldavelMC.Unity.Net.MCLocalAssetBundleCache		m_storageCache;

	protected void StorageCacheLoad( string id, MeldavelMC.Unity.Net.MCLocalAssetBundleCache.DidLoadDelegate didLoad, bool threadLoad = false, string path = "" )
	{
		// true maps to LoadType.Thread and false maps to LoadType.Coroutin.
		StorageCacheLoad( id, didLoad, threadLoad ? LoadType.Thread : LoadType.Coroutin, path );
	}

	protected void StorageCacheLoad( string id, MeldavelMC.Unity.Net.MCLocalAssetBundleCache.DidLoadDelegate didLoad, LoadType loadType, string path = "" )
	{
		switch( loadType )
		{
		case LoadType.Coroutin:
			StartCoroutine( m_storageCache.Load( id, didLoad ) );
			break;
		case LoadType.Thread:
			StartCoroutine( m_storageCache.ThreadLoad( id, didLoad ) );
			break;
		case LoadType.Sync:
			StartCoroutine( m_storageCache.SyncLoad( id, didLoad ) );
			break;
		}
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
