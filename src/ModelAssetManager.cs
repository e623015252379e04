/*
 * Wraps a ModelPrefabManager component that it adds to its own GameObject in Awake. That component
 * is set up with the local model pack path and a memory cache capacity of 15. Clearing, stopping
 * and loading are forwarded to it.
 */
using MeldavelMC.Unity;
using ZALDENEX;
using ZALDENEX.Net;

public class ModelAssetManager : AssetManagerBase
{
    public ModelPrefabManager Prefab { get; private set; }

    private System.Action<bool> m_didEndDelegate;
    /// <summary>
    /// Capacity passed to the prefab memory cache through GetCardCacheSize.
    /// </summary>
    private readonly uint CARD_ATLAS_CAPACITY = 15;

    // ===========================================

    public void ClearMemCache()
    {
        StopLoad();

        Prefab.ClearMemCache();
    }

    public void ClearAll()
    {
        ClearMemCache();
    }

    // --------------------------------
    #region 読み込み

    public void StopLoad()
    {
        Prefab.StopLoad();
    }

    /// <summary>
    /// Echoes idx back with the prefab so the caller can tell which request a result answers;
    /// didLoad may be null.
    /// </summary>
    public void LoadModelPrefab(int idx, string fileName, System.Action<int, UnityEngine.GameObject> didLoad)
    {
        Prefab.Load(fileName,
            prefab =>
            {
                if (didLoad != null)
                {
                    didLoad(idx, prefab);
                }
            }
        );
    }
    #endregion

    // ===========================================
    #region システム

    private void Awake()
    {
        Prefab = gameObject.AddComponent<ModelPrefabManager>();
        string pathOfModel = ModelPackLocalStorage.LocalPathOfModel;
        Prefab.Init(pathOfModel, GetCardCacheSize());
    }

    private void Start()
    {
    }

    // ----

    /// <summary>
    /// 読み込み再生成
    /// </summary>
    /// <param name="didEnd"></param>
    public void BootLoad(DownloadingProgessData progressData, System.Action<bool> didEnd)
    {
        // Clears the prefab memory cache and calls didEnd with false at once, without loading
        // anything. progressData is not read, and didEnd must not be null.
        m_didEndDelegate = didEnd;

        Prefab.ClearMemCache();
        m_didEndDelegate(false);
    }
    #endregion

    // ================================================
    // パラメータ

    private uint GetCardCacheSize()
    {
        uint capacityUnit = CARD_ATLAS_CAPACITY;
        return capacityUnit;
    }
}
