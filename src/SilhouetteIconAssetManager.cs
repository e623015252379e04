/*
 * Wraps a SilhouetteIconAtlasManager that it adds in Awake, set up with the local silhouette icon
 * path and a memory cache capacity of 1. It always loads the same fixed atlas name and forwards
 * clearing and stopping to that component.
 */
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using ZALDENEX;
using ZALDENEX.Net;
using UnityEngine;

public class SilhouetteIconAssetManager : AssetManagerBase
{
    public SilhouetteIconAtlasManager Atlas       { get; private set; }

    private System.Action<bool> m_didEndDelegate;
    private readonly uint CARD_ATLAS_CAPACITY = 1;
    private readonly string ATLAS_FILE_NAME = "At_ZombieSilhouette";

    // ===========================================

    public void ClearMemCache()
    {
        StopLoad();

        Atlas.ClearMemCache();
    }

    public void ClearAll()
    {
        ClearMemCache();
    }

    #region 読み込み

    public void StopLoad()
    {
        Atlas.StopLoad();
    }

    /// <summary>
    /// didLoad may be null. A missing file or a load error passes null to it.
    /// </summary>
    public void LoadAtlas(System.Action<UIAtlas> didLoad)
    {
        Atlas.Load(ATLAS_FILE_NAME,
            (atlas) =>
            {
                if ( didLoad != null ){
                    didLoad(atlas);
                }
            }
        );
    }

    /// <summary>
    /// 読み込み再生成
    /// </summary>
    /// <param name="didEnd"></param>
    public void BootLoad(DownloadingProgessData progressData, System.Action<bool> didEnd)
    {
        // Clears the atlas memory cache and reports false to didEnd at once, without loading;
        // didEnd must not be null.
        m_didEndDelegate = didEnd;

        Atlas.ClearMemCache();
        m_didEndDelegate(false);
    }
    #endregion

    // ===========================================
    #region システム

    private void Awake()
    {
        Atlas = gameObject.AddComponent<SilhouetteIconAtlasManager>();
        Atlas.Init(ZALDENEX.Net.SilhouetteIconPackLocalStorage.LocalPathOfSilhouetteIcon, GetSilhouetteIconCacheSize());
    }

    private void Start()
    {
    }
    #endregion

    // ================================================
    // パラメータ

    private uint GetSilhouetteIconCacheSize()
    {
        uint capacityUnit = CARD_ATLAS_CAPACITY;

        return capacityUnit;
    }
}
