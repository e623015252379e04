/*
 * Loads model prefabs from asset bundles in a local storage folder, one at a time, and keeps the
 * results in an LRU memory cache. Init must run before any load because it creates both caches.
 * Load answers at once on a cache hit and otherwise queues the request. Update takes one queued
 * request per frame while no load is in flight and hands it to LoadInternal, which opens the
 * bundle, picks the first prefab asset, caches it and frees the storage cache's memory. A missing
 * file or a bundle error gives the caller null.
 */
using System.Collections.Generic;

using MeldavelMC.Unity;

using UnityEngine;
using MeldavelMC.Unity.Net;


public class ModelPrefabManager : ResourceManagerBase
{


    // ===========================================
    // メンバ

    private bool m_bLoading = false;
    private GameObjectLRUCache m_memoryCache;

    /// <summary>
    /// Requests waiting for Update. Each one keeps its own callback, so two requests for the same
    /// name both get an answer.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
    protected class LoadInfo
    {
        public string FileName;
        public System.Action<GameObject> DidLoadDelegate;
    }

    // ===========================================

    protected ModelPrefabManager()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        m_memoryCache = new GameObjectLRUCache(memCapacity, GC_COLLECT_LOCK, GameObjectLRUCache.EDestroyType.eImmediate);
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
        // Drops queued requests and clears the busy flag; the callback of a load already under way
        // still runs.
        m_loadQueue.Clear();
        m_bLoading = false;
    }

    public void Load(string ModelName, System.Action<GameObject> didLoad)
    {
        // On a hit, didLoad runs synchronously inside Load.
        if (m_memoryCache.Exist(ModelName))
        {
            didLoad(m_memoryCache[ModelName]);
        }
        else
        {
            m_loadQueue.Enqueue(new LoadInfo{FileName = ModelName, DidLoadDelegate = didLoad});
        }
    }

    protected virtual string NET_TAG
    {
        get { return "cardTexAsset"; }
    }

    private void Update()
    {
        // m_bLoading limits the manager to one bundle read at a time.
        if (m_bLoading || m_loadQueue.Count <= 0)
        {
            return;
        }

        LoadInfo info = m_loadQueue.Dequeue();
        // Checked again because an earlier queued request for the same name may have filled the
        // cache. Example: with two queued requests for A, the first reads the bundle and the
        // second is served from memory.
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
                    m_bLoading = false;
                });
        }
    }

    private void LoadInternal(string fileName, System.Action<GameObject> didLoad)
    {
        // Only files already in local storage are read; a missing one is logged and reported as
        // null.
        if (!m_storageCache.IsExist(fileName))
        {
            Debug.LogError("[ModelPrefabManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        StorageCacheLoad(fileName,
            (asset, bError) =>
            {
                if (bError)
                {
                    Debug.LogError("[ModelPrefabManager] Load Error!!");
                    didLoad(null);
                }
                else
                {
                    string[] assetsNames = asset.GetAllAssetNames();
                    GameObject prefab = null;

                    for (int i = 0; i < assetsNames.Length; i++)
                    {
                        // Matches .prefab anywhere in the asset name and stops at the first match.
                        // With no match, null is added under this name.
                        if (0 <= assetsNames[i].IndexOf(".prefab"))
                        {
                            prefab = asset.LoadAsset<GameObject>(assetsNames[i]);
                            break;
                        }
                    }
                    m_memoryCache.Add(fileName, prefab);
                    // Once the prefab has been taken out, the storage cache's memory copy is
                    // released.
                    m_storageCache.MemoryClear();

                    // The caller gets the value read back from the memory cache under fileName.
                    didLoad(m_memoryCache[fileName]);
                }
            },
            false,
            string.Empty);
    }
    #endregion
}
