/*
 * Loads textures from local asset bundles into an in-memory LRU cache, using the same queue and
 * m_bLoading pattern as the atlas managers. Load answers from memory or queues the request. Update
 * starts one storage load at a time, and LoadInternal reads the first asset of the bundle as a
 * Texture2D. The IDs in NO_CLEAR_CHACHE survive ClearMemCache. LoadNoClearCache loads those IDs
 * and calls didEnd once every one of their callbacks has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

public class CharaTextureManager : ResourceManagerBase
{
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    private bool m_bLoading = false;

    private TextureLRUCache      m_memoryCache;

    /// <summary>
    /// Callbacks still outstanding from LoadNoClearCache. It starts at the list length (2) and each
    /// callback lowers it, so didEnd fires at 0.
    /// </summary>
    private int m_NoClearCacheLoadCnt = 0;
    /// <summary>
    /// IDs that ClearMemCache keeps in memory. ClearAll still clears them.
    /// </summary>
    private static readonly string[] NO_CLEAR_CHACHE = new string[] {
        "chara01",
        "chara28",
    };
    //======================================================
    // Public Function
    //======================================================

    protected CharaTextureManager() { }

    public void Init(string saveDir, uint memCapacity)
    {
        m_memoryCache   = new TextureLRUCache(memCapacity, GC_COLLECT_LOCK);
        m_storageCache  = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }

    /// <summary>
    /// Unlike ClearAll, this keeps the NO_CLEAR_CHACHE entries in memory.
    /// </summary>
    public virtual void ClearMemCache()
    {
        MemoryCacheClear();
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
        MCNetManager.SharedInstance.StopForTag(NET_TAG);
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public void Load(string imgID, System.Action<Texture> didLoad)
    {
        if (m_memoryCache.Exist(imgID))
        {
            didLoad(m_memoryCache[imgID]);
            return;
        }

        m_loadQueue.Enqueue(new LoadInfo(){
                FileName = imgID,
                DidLoadDelegate = didLoad,
            });
    }

    public void LoadNoClearCache(System.Action didEnd)
    {
        // Set before any Load call because Load runs cached callbacks synchronously. If it were
        // set afterwards with both IDs cached, the count would go to -1 and -2, firing didEnd
        // twice, and then be overwritten with 2.
        m_NoClearCacheLoadCnt = NO_CLEAR_CHACHE.Length;
        foreach (string fileName in NO_CLEAR_CHACHE)
        {
            this.Load(fileName, (Texture ca) => 
            {
                --m_NoClearCacheLoadCnt;
                // Null results also count, so didEnd fires even when a texture failed to load.
                if (m_NoClearCacheLoadCnt <= 0 && didEnd != null)
                {
                    didEnd();
                }
            });
        }
    }

    protected virtual string NET_TAG { get {return "CharaTexture";} }

    void Update()
    {
        // Returns while a load is running or nothing is queued.
        if ( m_bLoading || 0 >= m_loadQueue.Count  ) return;

        LoadInfo loadInfo = m_loadQueue.Dequeue();
        // An earlier request for the same ID may have filled the cache meanwhile.
        if (m_memoryCache.Exist(loadInfo.FileName))
        {
            loadInfo.DidLoadDelegate(m_memoryCache[loadInfo.FileName]);
            return;
        }

        // Set before LoadInternal because a missing file calls back synchronously and clears it.
        m_bLoading = true;
        LoadInternal(loadInfo.FileName, (Texture tex) =>
        {
            loadInfo.DidLoadDelegate(tex);
            m_bLoading = false;
        });
    }

    private void LoadInternal(string fileName, System.Action<Texture> didLoad)
    {
        // A missing file reports null and caches nothing.
        if (m_storageCache.IsExist(fileName) == false)
        {
            Debug.LogError("[CharaTextureManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        bool isUseThread = false;
        StorageCacheLoad(fileName, (AssetBundle asset, bool bError) =>
        {
            if (bError == true)
            {
                Debug.LogError("[CharaTextureManager] Load Error!!");
                didLoad(null);
                return;
            }

            string[] assetNameArray = asset.GetAllAssetNames();
            // Only the first asset name is loaded, as a Texture2D.
            Texture2D img = asset.LoadAsset<Texture2D>(assetNameArray[0]);

            m_memoryCache.Add(fileName, img as Texture);
            // Once the texture is cached, the storage cache's memory copy is released.
            m_storageCache.MemoryClear();

            didLoad(m_memoryCache[fileName]);

        }, isUseThread);
    }

    private void MemoryCacheClear()
    {
        // Removes every memory key not in NO_CLEAR_CHACHE. Keys {chara01, chara05} remove only
        // chara05.
        IEnumerable<string> removeKey = m_memoryCache.Keys.Except(NO_CLEAR_CHACHE);
        foreach (string key in removeKey)
        {
            m_memoryCache.Remove(key, true);
        }
    }

    protected class LoadInfo
    {
        public string FileName;
        public System.Action<Texture> DidLoadDelegate;
    }
}
