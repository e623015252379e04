/*
 * Loads UIAtlas objects stored as prefabs inside local asset bundles, one at a time. Init creates
 * the memory cache and the storage cache and must run before Load. Load answers immediately on a
 * cache hit and otherwise queues the request. Update starts at most one LoadInternal per frame,
 * only while nothing is in flight, and checks the cache first. LoadInternal reads the bundle,
 * takes the UIAtlas component of its first prefab, caches it and releases the storage cache's
 * memory.
 */
using System.Collections.Generic;

using MeldavelMC.Unity;

using UnityEngine;
using MeldavelMC.Unity.Net;


public class SilhouetteIconAtlasManager : ResourceManagerBase
{
    // ===========================================
    // メンバ

    private bool m_bLoading = false;
    private UIAtlasLRUCache m_memoryCache;

    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    protected class LoadInfo
    {
        public string FileName;
        public System.Action<UIAtlas> DidLoadDelegate;
    }

    // ===========================================

    protected SilhouetteIconAtlasManager()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        // memCapacity bounds the memory cache, while the storage cache is always created with 1.
        m_memoryCache = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
        m_storageCache = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }

    // ----

    public virtual void ClearMemCache()
    {
        m_memoryCache.Clear();
        m_storageCache.MemoryClear();
    }

    public virtual void ClearAll()
    {
        StopLoad();

        m_memoryCache.Clear();
        m_storageCache.Clear();
    }

    // --------------------------------
    #region 読み込み

    public void StopLoad()
    {
        // Also cancels network requests tagged with NET_TAG before dropping the queue and the busy
        // flag.
        MCNetManager.SharedInstance.StopForTag(NET_TAG);
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    /// <summary>
    /// imgID is the bundle file name. A cache hit calls didLoad before Load returns.
    /// </summary>
    public void Load(string imgID, System.Action<UIAtlas> didLoad)
    {
        if (m_memoryCache.Exist(imgID))
        {
            didLoad(m_memoryCache[imgID]);
        }
        else
        {
            m_loadQueue.Enqueue(new LoadInfo {FileName = imgID, DidLoadDelegate = didLoad});
        }
    }

    protected virtual string NET_TAG
    {
        get { return "SilhouetteIconAtlas";}
    }

    private void Update()
    {
        // Waits while a read is in flight, so queued requests finish in queue order.
        if (m_bLoading || m_loadQueue.Count <= 0)
        {
            return;
        }

        LoadInfo info = m_loadQueue.Dequeue();
        // An earlier request for the same name may have cached the atlas since this one was
        // queued.
        if (m_memoryCache.Exist(info.FileName))
        {
            info.DidLoadDelegate(m_memoryCache[info.FileName]);
        }
        else
        {
            m_bLoading = true;

            LoadInternal(info.FileName,
                (tex) =>
                {
                    info.DidLoadDelegate(tex);
                    // The busy flag is cleared only after the caller's delegate returns.
                    m_bLoading = false;
                });
        }
    }

    private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
    {
        // Only bundles already in local storage are read; a missing one gives didLoad null.
        if (!m_storageCache.IsExist(fileName))
        {
            Debug.LogError("[SilhouetteIconTextureManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        bool bMemory = false;
        StorageCacheLoad(fileName,
            (asset, bError) =>
            {
                if (bError)
                {
                    Debug.LogError("[SilhouetteIconTextureManager] Load Error!!");
                    didLoad(null);
                }
                else
                {
                    string[] assetsNames = asset.GetAllAssetNames();
                    GameObject prefab = null;

                    for (int i = 0; i < assetsNames.Length; i++)
                    {
                        if (0 <= assetsNames[i].IndexOf(".prefab"))
                        {
                            prefab = asset.LoadAsset<GameObject>(assetsNames[i]);
                            break;
                        }
                    }
                    // The bundle should hold a prefab carrying a UIAtlas; if no ".prefab" asset
                    // exists, the atlas is null and didLoad still runs.
                    UIAtlas atlas = (prefab != null) ? prefab.GetComponent<UIAtlas> () : null;
                m_memoryCache.Add(fileName, atlas);
                    // The storage cache's memory copy is released once the atlas component has
                    // been taken.
                    m_storageCache.MemoryClear();

                // The caller receives what the memory cache returns for fileName.
                didLoad(m_memoryCache[fileName]);
                }
            },
            bMemory,
            string.Empty);
    }
    #endregion
}
