/*
 * Loads UIAtlas components from local asset bundles one at a time and keeps them in a memory LRU
 * cache. The request flow is the same Load, queue, Update and LoadInternal path as the other
 * managers. This one allows null callbacks and reports queued work through isLoad. It also
 * supports removing a single entry and passes IsUseThread to the storage load. Extraction runs in
 * try/catch/finally, so the callback still fires and storage memory is released when an exception
 * occurs. The same file defines UIAtlasLRUCache, which several managers use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;

public class UIAtlasManager : ResourceManagerBase
{
    /// <summary>
    /// Kept from Init so IsSpace can compare the cache count against it.
    /// </summary>
    private uint m_Capacity;

    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    private bool m_bLoading = false;

    private UIAtlasLRUCache m_memoryAssetCache;



    public bool isLoad {
        get {
            // True if a load is running or any request is waiting.
            return m_bLoading | (this.m_loadQueue.Count > 0);
        }
    }

    /// <summary>
    /// Passed to StorageCacheLoad. Init resets it to false, so set it after Init.
    /// </summary>
    public bool IsUseThread { get; set; }

    //======================================================
    // Public Function
    //======================================================

    protected UIAtlasManager() { }

    public static void StaticMemoryCacheClear()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        m_Capacity = memCapacity;
        m_memoryAssetCache = new UIAtlasLRUCache(m_Capacity, GC_COLLECT_LOCK);
        m_storageCache = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
        IsUseThread = false;

    }

    /// <summary>
    /// Drops the atlas from memory and the bundle from the storage cache's memory; a later Load
    /// reads storage again.
    /// </summary>
    public void Remove(string key)
    {
        this.MemoryCache_Remove(key);
        m_storageCache.MemoryRemove(key);
    }

    public virtual void ClearMemCache()
    {
        MemoryCache_Clear();
        m_storageCache.MemoryClear();
    }

    public virtual void ClearAll()
    {
        StopLoad();

        MemoryCache_Clear();
        m_storageCache.Clear();
    }

    public void StopLoad()
    {
        MCNetManager.SharedInstance.StopForTag(NET_TAG);
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public bool IsExist(string fileName)
    {
        // Checks memory only, not storage.
        return MemoryCache_Exists(fileName);
    }

    public bool IsSpace()
    {
        // With capacity 8 and 8 cached atlases this returns false.
        return (m_memoryAssetCache.Count < m_Capacity);
    }

    public void Load(string fileName, System.Action<UIAtlas> didLoad = null)
    {
        // On a hit a non-null callback runs synchronously.
        if (MemoryCache_Exists(fileName))
        {
            if (didLoad != null)
            {
                didLoad(MemoryCache_Get(fileName));
            }
            return;
        }

        m_loadQueue.Enqueue(new LoadInfo(){
                FileName = fileName,
                DidLoadDelegate = didLoad,
            });
    }

    protected virtual string NET_TAG { get {return "ItemIconAtlas";} }

    void Update()
    {
        // At most one load is in flight at any time.
        if ( m_bLoading || 0 >= m_loadQueue.Count  ) return;

        LoadInfo loadInfo = m_loadQueue.Dequeue();
        if (MemoryCache_Exists(loadInfo.FileName))
        {
            if (loadInfo.DidLoadDelegate != null)
            {
                loadInfo.DidLoadDelegate(MemoryCache_Get(loadInfo.FileName));
            }
            return;
        }

        // Set before LoadInternal because a missing file calls back synchronously and clears it.
        m_bLoading = true;
        this.LoadInternal(loadInfo.FileName, (UIAtlas tex) =>
        {
            if (loadInfo.DidLoadDelegate != null)
            {
                loadInfo.DidLoadDelegate(tex);
            }
            m_bLoading = false;
        });
    }

    private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
    {
        // A missing file reports null without logging.
        if (m_storageCache.IsExist(fileName) == false)
        {
            didLoad(null);
            return;
        }
        
        StorageCacheLoad(fileName, (AssetBundle asset, bool bError) =>
        {
            // A null bundle is handled like an error.
            if (bError == true || asset == null)
            {
                UnityEngine.Debug.LogError("[UIAtlasManager] Load Error : " + fileName);
                didLoad(null);
                return;
            }

            try
            {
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

                // A bundle without a ".prefab" asset throws here; the catch logs it and calls
                // didLoad with null, so m_bLoading is reset.
                UIAtlas atlas = prefab.GetComponent<UIAtlas>();
                // A prefab without a UIAtlas component yields null, and that null is cached.
                MemoryCache_Add(fileName, atlas);
                didLoad(atlas);
            }
            catch(System.Exception e)
            {
	            // Logs the message with the current stack, then reports null so Update clears
	            // m_bLoading.
	            UnityEngine.Debug.LogError(e.Message + "\n" + new StackTrace().ToString());
                didLoad(null);
    	    }
            finally
            {
                // Runs on success or failure, after didLoad, releasing the bundle's memory copy.
                m_storageCache.MemoryClear();
            }
        }
        , IsUseThread, string.Empty);

    }

    //======================================================
    // MemoryCache
    //======================================================
    private void MemoryCache_Clear()
    {
        m_memoryAssetCache.Clear();
    }

    private void MemoryCache_Remove( string key ) 
    {
        m_memoryAssetCache.Remove( key, true );
    }

    private bool MemoryCache_Exists(string key)
    {
        bool isExist = m_memoryAssetCache.Exist(key);
        return isExist;
    }

    private void MemoryCache_Add(string key, UIAtlas a)
    {
        m_memoryAssetCache.Add(key, a);
    }

    private UIAtlas MemoryCache_Get(string key)
    {
        UIAtlas retObj = m_memoryAssetCache[key];
        return retObj;
    }
    //======================================================

    protected class LoadInfo
    {
        public string FileName;
        public System.Action<UIAtlas> DidLoadDelegate;
    }
}
//******************************************
// UIAtlasLRUCache
//******************************************
sealed class UIAtlasLRUCache : MCLRUCache<string ,UIAtlas>
{
    public UIAtlasLRUCache(uint capacity, bool gcCollectLock = false) : base(capacity, gcCollectLock){}
    /// <summary>
    /// Private, so outside code must pass a capacity.
    /// </summary>
    private UIAtlasLRUCache()   : base(1, false) {}

    /// <summary>
    /// Disposes only the cache item; there is no Unity destroy call on the atlas.
    /// </summary>
    protected override void DisposeItem(CacheItem item)
    {
        item.Dispose();
    }
}
