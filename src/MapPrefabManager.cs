/*
 * Loads map prefabs from local asset bundles one at a time into a GameObject LRU cache. Load
 * answers from memory or queues the request. Update starts one storage load whenever none is in
 * flight, and LoadInternal takes the first prefab in the bundle and caches it. The cache destroys
 * objects immediately, so prefabs obtained here become invalid once they are cleared from the
 * cache. StopLoad resets only the local queue and flag.
 */
using UnityEngine;
using System.Collections.Generic;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

public class MapPrefabManager : ResourceManagerBase
{
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    private bool m_bLoading = false;
    /// <summary>
    /// Reflects only the in-flight load; queued requests do not count, unlike
    /// UIAtlasManager.isLoad.
    /// </summary>
    public bool IsLoading {
        get {
            return m_bLoading;
        }
    }

    private GameObjectLRUCache      m_memoryCache;
    //======================================================
    // Public Function
    //======================================================

    protected MapPrefabManager() { }

    public void Init(string saveDir, uint memCapacity)
    {
        // eImmediate means each disposed prefab is destroyed with DestroyImmediate(obj, true), so
        // callers must not hold references past clearing.
        m_memoryCache   = new GameObjectLRUCache(memCapacity, GC_COLLECT_LOCK, GameObjectLRUCache.EDestroyType.eImmediate);
        m_storageCache  = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }

    public virtual void ClearMemCache()
    {
        // Destroys cached prefabs through the cache's eImmediate disposal.
        m_memoryCache.Clear();
        m_storageCache.MemoryClear();
    }

    public virtual void ClearAll()
    {
        StopLoad();

        m_memoryCache.Clear();
        m_storageCache.Clear();
    }

    public void StopLoad()
    {
        // No network cancellation here; only the queue and flag are reset.
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public void Load(string mapID, System.Action<GameObject> didLoad)
    {
        if (m_memoryCache.Exist(mapID))
        {
            // On a hit the callback runs synchronously inside Load.
            didLoad(m_memoryCache[mapID]);
            return;
        }

        m_loadQueue.Enqueue(new LoadInfo(){
                FileName = mapID,
                DidLoadDelegate = didLoad,
            });
    }

    void Update()
    {
        // Keeps at most one load in flight.
        if ( m_bLoading || 0 >= m_loadQueue.Count  ) return;

        LoadInfo loadInfo = m_loadQueue.Dequeue();
        // An earlier queued request for the same map may have filled the cache meanwhile.
        if (m_memoryCache.Exist(loadInfo.FileName))
        {
            loadInfo.DidLoadDelegate(m_memoryCache[loadInfo.FileName]);
            return;
        }

        // Set before LoadInternal because a missing file calls back synchronously and clears it.
        m_bLoading = true;
        LoadInternal(loadInfo.FileName, (GameObject tex) =>
        {
            loadInfo.DidLoadDelegate(tex);
            m_bLoading = false;
        });
    }

    private void LoadInternal(string fileName, System.Action<GameObject> didLoad)
    {
        // A missing file reports null without caching.
        if (m_storageCache.IsExist(fileName) == false)
        {
            Debug.LogError("[MapPrefabManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        bool isUseThread = false;
        StorageCacheLoad(fileName, (AssetBundle asset, bool bError) =>
        {
            if (bError == true)
            {
                Debug.LogError("[MapPrefabManager] Load Error!!");
                didLoad(null);
                return;
            }

            string[] assetNameArray = asset.GetAllAssetNames();
            GameObject prefab = null;
            // Only the first asset whose name contains ".prefab" is loaded.
            for (int cnt = 0; cnt < assetNameArray.Length; ++cnt)
            {
                if (assetNameArray[cnt].IndexOf(".prefab") >= 0)
                {
                    prefab = asset.LoadAsset<GameObject>(assetNameArray[cnt]);
                    break;
                }
            }

            // If no prefab was found, null is still added and passed to didLoad.
            m_memoryCache.Add(fileName, prefab);
            // Releases the storage cache's memory copy once the prefab is cached.
            m_storageCache.MemoryClear();

            didLoad(m_memoryCache[fileName]);

        }, isUseThread);
    }

    protected virtual string NET_TAG { get {return "cardTexAsset";} }

    /// <summary>
    /// One queued request: map ID and callback.
    /// </summary>
    protected class LoadInfo
    {
        public string FileName;
        public System.Action<GameObject> DidLoadDelegate;
    }
}
