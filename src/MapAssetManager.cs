/*
 * Fronts two loaders that share the map storage directory. MapPrefabManager loads map prefabs and
 * RoomPrefabManager loads UIAtlas components from prefab bundles. Awake creates both with a memory
 * capacity of 1. The load wrappers accept a null callback, and the stop and clear calls fan out to
 * both loaders. BootLoad clears memory and reports false at once.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;

public class MapAssetManager : AssetManagerBase 
{
    public const string MAP_HUNT_FILE_NAME      = "Hunt";                   // Huntタブの草原マップ
    public const string MAP_MISSION_FILE_NAME   = "Mission";                // Missionタブの砂漠マップ
    public const string MAP_HOME_FILE_NAME      = "Home";                   // Homeタブのマップ
    public const string MAP_MERGE_FILE_NAME     = "Merge";                  // Mergeの遺体安置所マップ
    public const string MAP_ROOM_FILE_NAME      = "At_Mission_room";        // Missionタブの砂漠マップの職員室のアトラス

    private Action<bool> m_didEndDelegate = null;

    //======================================================
    // Property
    //======================================================
    public MapPrefabManager Prefab { get; private set; }
    public RoomPrefabManager RoomPrefab { get; private set; }

    /// <summary>
    /// Memory capacity for both loaders, read through GetCardCacheSize.
    /// </summary>
    private readonly uint CARD_ATLAS_CAPACITY    = 1;

    //======================================================
    // Public Function
    //======================================================

    public void ClearMemCache()
    {
        // Stops first, so no queued request refills a cache that was just cleared.
        StopLoad();
        this.Prefab.ClearMemCache();
        this.RoomPrefab.ClearMemCache();
    }

    public void ClearAll()
    {
        // Only memory is cleared; storage files stay.
        ClearMemCache();
    }

    public void StopLoad()
    {
        this.Prefab.StopLoad();
        this.RoomPrefab.StopLoad();
    }

    public void LoadMapPrefab(string fileName, Action<GameObject> didLoad)
    {
        // MapPrefabManager calls its callback without a null check, so this wrapper adds one.
        this.Prefab.Load(fileName, (GameObject prefab) =>
        {
            if (didLoad != null)
            {
                didLoad(prefab);
            }
        });
    }

    public void LoadAtlas(string fileName, Action<UIAtlas> didLoad)
    {
        // RoomPrefabManager also calls without a null check, so the same guard applies.
        this.RoomPrefab.Load(fileName, (UIAtlas atlas) =>
        {
            if (didLoad != null)
            {
                didLoad(atlas);
            }
        });
    }

    //======================================================
    // UnityMessage
    //======================================================
  
    // Use this for initialization
    void Awake()
    {

        // Both components are added and initialised here, so they exist before any load call.
        Prefab = gameObject.AddComponent<MapPrefabManager>();
        string saveDir = MapPackLocalStorage.LocalPathOfMap;
        Prefab.Init(saveDir, GetCardCacheSize());

        // UIアトラス用のプレハブ
        RoomPrefab = gameObject.AddComponent<RoomPrefabManager>();
        RoomPrefab.Init(saveDir, GetCardCacheSize());
    }
    
    void Start()
    {
    }

    public void BootLoad(ZALDENEX.Net.DownloadingProgessData progressData, System.Action<bool> didEnd)
    {
        //Texture2D[]アンロードを行う
        m_didEndDelegate = didEnd;

        Prefab.ClearMemCache();
        RoomPrefab.ClearMemCache();
        // Called synchronously with false, so didEnd must not be null.
        m_didEndDelegate(false);
    }

    private uint GetCardCacheSize()
    {
        uint cap = CARD_ATLAS_CAPACITY;

        return cap;
    }
}
