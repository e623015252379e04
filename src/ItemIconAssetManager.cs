/*
 * Owns three UIAtlasManager components created in Awake: item icons, equipment icons and UI
 * atlases. All three read the same local directory but have separate memory caches, sized 1, 30
 * and 8. LoadAtlas routes each request by load type and lets didLoad be null. PreLoadCardBattle
 * collects the unique equipment icon names from both decks and queues them on EquipAtlas. Stop and
 * clear calls fan out to the sub-managers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public class ItemIconAssetManager : AssetManagerBase 
{
    /// <summary>
    /// Stored by BootLoad and called there at once with false.
    /// </summary>
    private Action<bool> m_didEndDelegate = null;
    private Define.EScene _LastCountScene = Define.EScene.eMax;
    
    //======================================================
    // Property
    //======================================================
    public UIAtlasManager Atlas { get; private set; }
    public UIAtlasManager EquipAtlas { get; private set; }
    public UIAtlasManager UIAssets { get; private set; }
    /// <summary>
    /// isLoad also counts queued requests, so this stays true until every queue is empty.
    /// </summary>
    public bool IsLoading {
        get 
        {
            // This is true while any one of the three loaders is busy.
            return Atlas.isLoad || EquipAtlas.isLoad || UIAssets.isLoad;
        }
    }
    //======================================================
    // Public Function
    //======================================================

    public void ClearMemCache(bool bAll = false)
    {
        // All three loaders stop, but only Atlas and EquipAtlas are cleared. UIAssets entries are
        // dropped one by one through UnloadUIAtlas, or all at once by BootLoad.
        StopLoad();
        Atlas.ClearMemCache();
        EquipAtlas.ClearMemCache();
    }

    public void ClearAll()
    {
        // Same as ClearMemCache, so storage is not cleared.
        ClearMemCache(false);
    }

    public void StopLoad()
    {
        Atlas.StopLoad();
        EquipAtlas.StopLoad();
        UIAssets.StopLoad();
    }

    /// <summary>
    /// UIAssets.unityからアトラスを解放する
    /// </summary>
    public void UnloadUIAtlas(string assetName)
    {
        // IsExist checks memory only, so names held only in storage are skipped.
        if ( false == UIAssets.IsExist( assetName ) )
        {
            return;
        }
        // Drops the memory entry and the storage cache's in-memory copy.
        UIAssets.Remove( assetName );
    }

    public void LoadAtlas(string loadAtlasName, bool isItemIcon, System.Action<UIAtlas> didLoad = null)
    {
        // false routes to UI assets, never to equipment icons.
        if (isItemIcon)
        {
            LoadAtlas(loadAtlasName, BaseAtlas.ELoadType.eItemIcon, didLoad);
        }
        else
        {
            LoadAtlas(loadAtlasName, BaseAtlas.ELoadType.eUIAsset, didLoad);
        }
    }

    public void LoadAtlas(string loadName, BaseAtlas.ELoadType loadType, System.Action<UIAtlas> didLoad = null)
    {
        // Any other load type does nothing, and didLoad is never called.
        switch(loadType)
        {
        case BaseAtlas.ELoadType.eItemIcon:
            Atlas.Load(loadName, (UIAtlas atlas) => 
            {
                if (didLoad != null)
                {
                    didLoad(atlas);
                }
            });
            break;
        case BaseAtlas.ELoadType.eEquipIcon:
            EquipAtlas.Load(loadName, (UIAtlas atlas) => 
            {
                if (didLoad != null)
                {
                    didLoad(atlas);
                }
            });
            break;
        case BaseAtlas.ELoadType.eUIAsset:
            UIAssets.Load(loadName, ( UIAtlas atlas ) => 
            {
                if ( null != didLoad )
                {
                    didLoad(atlas); 
                }
            });
            break;
        }
    }

    public void PreLoadCardBattle(BattleDeckInfo myDeck, BattleDeckInfo enemyDeck, bool isSkip)
    {
        List<string> preIconNames = new List<string>();
        for (int i = 0; i < myDeck.CardNum; i++)
        {
            if(myDeck.Card[i].Card.IsEquipped == false)
            {
                continue;
            }

			// Your own cards look up the template through the player's equipment by EquippedIndex.
			// Enemy cards below read the template ID from the card itself.
			EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(myDeck.Card[i].Card.EquippedIndex);
			string iconName = ItemIconAtlas.GetEquipIconName(equipInfo.EquipTemplateID);
            // Each icon is queued once. Two cards with the same equipment give one name.
            if (preIconNames.IndexOf(iconName) >= 0)
            {
                continue;
            }
            preIconNames.Add(iconName);
        }

        for (int i = 0; i < enemyDeck.CardNum; i++)
        {
            if(enemyDeck.Card[i].Card.IsEquipped == false)
            {
                continue;
            }
            
            string iconName = ItemIconAtlas.GetEquipIconName(enemyDeck.Card[i].Card.EquipTempleteID);
            if (preIconNames.IndexOf(iconName) >= 0)
            {
                continue;
            }
            preIconNames.Add(iconName);
        }

        // An empty callback: the aim is only to fill EquipAtlas's cache, capacity 30, before
        // battle.
        Action<UIAtlas> loadEnd = (UIAtlas atlas) => 
        {
        };

        for (int i = 0; i < preIconNames.Count; ++i)
        {
            EquipAtlas.Load( preIconNames[i] , loadEnd );
        }
    }
    public void ResizeCapacity(uint exCapacity = 1, bool force = false)
    {
    }

    /// <summary>
    /// Clears all three memory caches, then reports false to didEnd synchronously. didEnd must not
    /// be null.
    /// </summary>
    public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
    {
        //Texture2D[]アンロードを行う
        m_didEndDelegate = didEnd;

        Atlas.ClearMemCache();
        EquipAtlas.ClearMemCache();
        UIAssets.ClearMemCache();
        m_didEndDelegate(false);
    }

    //======================================================
    // UnityMessage
    //======================================================
  
    // Use this for initialization
    void Awake()
    {
        // アイテム画像のアトラス
        Atlas = gameObject.AddComponent<UIAtlasManager>();
        // Init runs right after AddComponent, before any Load can reach this loader.
        Atlas.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetItemIconCacheSize());
        Atlas.IsUseThread = false;

        // 普通の装備画像用のアトラス
        EquipAtlas = gameObject.AddComponent<UIAtlasManager>();
        EquipAtlas.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetEquipIconCacheSize());
        // Passed as StorageCacheLoad's thread argument. Init sets it to false too, so it must be
        // set after Init to take effect.
        EquipAtlas.IsUseThread = false;

        // UI用のアトラス
        UIAssets = gameObject.AddComponent<UIAtlasManager>();
        UIAssets.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetUIAtlasCacheSize());
        UIAssets.IsUseThread = false;
    }
    
    void Start()
    {   
    }

    private uint GetUIAtlasCacheSize()
    {
        return 8;
    }

    private uint GetEquipIconCacheSize()
    {
        return 30;
    }

    private uint GetItemIconCacheSize()
    {
        // Capacity 1 for item icons, so each newly loaded atlas replaces the previous one.
        return 1; //最大1 保持する必要ない
    }
}
