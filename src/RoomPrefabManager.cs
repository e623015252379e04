/*
 * Loads UIAtlas components from prefab bundles in local storage, one at a time, into an in-memory
 * LRU cache. Load answers from memory or queues the request. Update starts one storage load
 * whenever none is in flight. LoadInternal finds the first prefab in the bundle, takes its
 * UIAtlas, caches it and calls back, which clears m_bLoading. StopLoad resets only the local queue
 * and flag.
 */
using UnityEngine;
using System.Collections.Generic;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

public class RoomPrefabManager : ResourceManagerBase
{
    /// <summary>
    /// Pending requests; Update removes one per call when idle.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    /// <summary>
    /// Set while a storage load is running; blocks Update from starting another.
    /// </summary>
    private bool m_bLoading = false;

    /// <summary>
    /// Atlases by file name, sized in Init.
    /// </summary>
    private UIAtlasLRUCache         m_memoryCache;
    //======================================================
    // Public Function
    //======================================================

    protected RoomPrefabManager() { }

    public void Init(string saveDir, uint memCapacity)
    {
        m_memoryCache   = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
        m_storageCache = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }
		
    /// <summary>
    /// Clears memory data only; ClearAll also clears storage.
    /// </summary>
    public virtual void ClearMemCache()
    {
        m_memoryCache.Clear();
        m_storageCache.MemoryClear();
    }

    public virtual void ClearAll()
    {
        // Stops first, so queued requests are dropped before the caches are cleared.
        StopLoad();

        m_memoryCache.Clear();
        m_storageCache.Clear();
    }

    public void StopLoad()
    {
        // No network cancellation here; only local state is reset.
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public void Load(string mapID, System.Action<UIAtlas> didLoad)
    {
        // On a hit the callback runs before Load returns.
        if (m_memoryCache.Exist(mapID))
        {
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
        // Returns while busy or when nothing is queued.
        if ( m_bLoading || 0 >= m_loadQueue.Count  ) return;

        LoadInfo loadInfo = m_loadQueue.Dequeue();
        // An earlier request for the same name may have filled the cache meanwhile.
        if (m_memoryCache.Exist(loadInfo.FileName))
        {
            loadInfo.DidLoadDelegate(m_memoryCache[loadInfo.FileName]);
            return;
        }

        // Set before LoadInternal because a missing file calls back synchronously and clears it.
        m_bLoading = true;
        LoadInternal(loadInfo.FileName, (UIAtlas tex) =>
        {
            loadInfo.DidLoadDelegate(tex);
            m_bLoading = false;
        });
    }

    private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
    {
        // A missing file reports null and caches nothing.
        if (m_storageCache.IsExist(fileName) == false)
        {
            Debug.LogError("[RoomPrefabManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        bool isUseThread = false;
        StorageCacheLoad(fileName, (AssetBundle asset, bool bError) =>
        {
            if (bError == true)
            {
                Debug.LogError("[RoomPrefabManager] Load Error!!");
                didLoad(null);
                return;
            }

            string[] assetNameArray = asset.GetAllAssetNames();
            GameObject prefab = null;
            // Only the first name containing ".prefab" is used. In ["x.png","room.prefab"],
            // "room.prefab" is the one loaded.
            for (int cnt = 0; cnt < assetNameArray.Length; ++cnt)
            {
                if (assetNameArray[cnt].IndexOf(".prefab") >= 0)
                {
                    prefab = asset.LoadAsset<GameObject>(assetNameArray[cnt]);
                    break;
                }
            }

            // A bundle without a ".prefab" asset gives a null atlas, so didLoad still runs.
            UIAtlas atlas = (prefab != null) ? prefab.GetComponent<UIAtlas>() : null;

            // Added even when atlas is null.
            m_memoryCache.Add(fileName, atlas);
            // The bundle's memory copy is released once the atlas is cached.
            m_storageCache.MemoryClear();

            didLoad(m_memoryCache[fileName]);

        }, isUseThread);
    }

    protected virtual string NET_TAG { get {return "cardTexAsset";} }

    /// <summary>
    /// One queued request: name and callback.
    /// </summary>
    protected class LoadInfo
    {
        public string FileName;
        public System.Action<UIAtlas> DidLoadDelegate;
    }
}
