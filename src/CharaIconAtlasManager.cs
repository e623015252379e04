/*
 * Loads UIAtlas components from asset bundles in local storage, one at a time, and keeps them in
 * an in-memory LRU cache keyed by image ID. Load answers at once on a memory hit and otherwise
 * queues the request. Update takes one request whenever no load is in flight, checks memory again,
 * sets m_bLoading and calls LoadInternal. LoadInternal reads the bundle, takes the UIAtlas from
 * its first prefab, caches it and calls back, and that callback clears m_bLoading. Init must run
 * before Load or any clear call because it creates both caches.
 */
using UnityEngine;
using System.Collections.Generic;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

public class CharaIconAtlasManager : ResourceManagerBase
{
    /// <summary>
    /// Pending requests. Load adds one on a memory miss, and Update removes them one per call.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    /// <summary>
    /// Set from the moment Update starts a storage load until that load's callback runs. While it
    /// is set, Update starts nothing new.
    /// </summary>
    private bool m_bLoading = false;

    private UIAtlasLRUCache      m_memoryCache;
    //======================================================
    // Public Function
    //======================================================

    protected CharaIconAtlasManager() { }

    /// <summary>
    /// Creates the memory cache with the given capacity and the storage cache over saveDir.
    /// </summary>
    public void Init(string saveDir, uint memCapacity)
    {
        m_memoryCache   = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
        m_storageCache  = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }

    /// <summary>
    /// Drops loaded atlases and the storage cache's in-memory data. ClearAll also runs the storage
    /// cache's full Clear.
    /// </summary>
    public virtual void ClearMemCache()
    {
        m_memoryCache.Clear();
        m_storageCache.MemoryClear();
    }

    public virtual void ClearAll()
    {
        // Stops first, so queued requests are gone before the caches they would fill are cleared.
        StopLoad();

        m_memoryCache.Clear();
        m_storageCache.Clear();
    }

    public void StopLoad()
    {
        // Cancels network work tagged NET_TAG, then resets the local queue and flag so Update can
        // start a new load.
        MCNetManager.SharedInstance.StopForTag(NET_TAG);
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public void Load(string imgID, System.Action<UIAtlas> didLoad)
    {
        // On a hit the callback runs synchronously, before Load returns. Otherwise it runs later
        // from Update.
        if (m_memoryCache.Exist(imgID))
        {
            didLoad(m_memoryCache[imgID]);
            return;
        }

        // Duplicate IDs are queued separately, and the recheck in Update serves the later one from
        // memory.
        m_loadQueue.Enqueue(new LoadInfo(){
                FileName = imgID,
                DidLoadDelegate = didLoad,
            });
    }

    protected virtual string NET_TAG { get {return "CharaIconAtlas";} }

    void Update()
    {
        // Keeps at most one load in flight.
        if ( m_bLoading || 0 >= m_loadQueue.Count  ) return;

        LoadInfo loadInfo = m_loadQueue.Dequeue();
        // An earlier queued request for the same ID may have filled the cache while this one
        // waited.
        if (m_memoryCache.Exist(loadInfo.FileName))
        {
            loadInfo.DidLoadDelegate(m_memoryCache[loadInfo.FileName]);
            return;
        }

        // Set before LoadInternal because a missing file calls back synchronously and clears the
        // flag. Setting it afterwards would leave it stuck at true.
        m_bLoading = true;
        LoadInternal(loadInfo.FileName, (UIAtlas tex) =>
        {
            loadInfo.DidLoadDelegate(tex);
            m_bLoading = false;
        });
    }

    private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
    {
        // A missing file reports null without caching anything, so a later Load tries again.
        if (m_storageCache.IsExist(fileName) == false)
        {
            Debug.LogError("[CharaIconTextureManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        bool isUseThread = false;
        StorageCacheLoad(fileName, (AssetBundle asset, bool bError) =>
        {
            if (bError == true)
            {
                Debug.LogError("[CharaIconTextureManager] Load Error!!");
                didLoad(null);
                return;
            }

            // Only the first name containing ".prefab" is used. With names
            // ["a.mat","icon.prefab","b.prefab"], "icon.prefab" is loaded.
            string[] assetNameArray = asset.GetAllAssetNames();
            GameObject prefab = null;
            for (int cnt = 0; cnt < assetNameArray.Length; ++cnt)
            {
                if (assetNameArray[cnt].IndexOf(".prefab") >= 0)
                {
                    prefab = asset.LoadAsset<GameObject>(assetNameArray[cnt]);
                    break;
                }
            }

            // If the bundle has no asset whose name contains ".prefab", the atlas is null and
            // didLoad still runs.
            UIAtlas atlas = (prefab != null) ? prefab.GetComponent<UIAtlas>() : null;

            m_memoryCache.Add(fileName, atlas);
            // Cleared after each successful load, leaving m_memoryCache as this class's copy.
            m_storageCache.MemoryClear();

            // The value is read back from the cache rather than passing atlas directly.
            didLoad(m_memoryCache[fileName]);

        }, isUseThread);
    }

    /// <summary>
    /// One queued request: the image ID and the callback to run with the result.
    /// </summary>
    protected class LoadInfo
    {
        public string FileName;
        public System.Action<UIAtlas> DidLoadDelegate;
    }
}
