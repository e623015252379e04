/*
 * An LRU cache of GameObjects keyed by string. How a removed item is disposed, by destroying its
 * object or leaving it, is chosen once at construction.
 */
using UnityEngine;
using System;

using MeldavelMC.Unity;

//******************************************
// GameObjectLRUCache
//******************************************
sealed class GameObjectLRUCache : MCLRUCache<string ,GameObject>
{
    /// <summary>
    /// eNone leaves the object alone. eDestroy uses Object.Destroy, which is deferred to the end of
    /// the frame. eImmediate uses DestroyImmediate with allowDestroyingAssets true, so assets
    /// loaded from bundles can also be destroyed.
    /// </summary>
    public enum EDestroyType
    {
        eNone,
        eDestroy,
        eImmediate,

    }

    private EDestroyType m_DestroyType;


    public GameObjectLRUCache(uint capacity, bool gcCollectLock = false, EDestroyType destroyType = EDestroyType.eNone) : base(capacity, gcCollectLock)
    {
        m_DestroyType = destroyType;
    }

    protected override void DisposeItem(CacheItem item)
    {
        switch( m_DestroyType )
        {
        case EDestroyType.eNone:
            break;
        case EDestroyType.eDestroy:
            UnityEngine.Object.Destroy(item.Value);
            break;
        case EDestroyType.eImmediate:
            UnityEngine.Object.DestroyImmediate(item.Value,true);
            break;
        }
        // The cache item is disposed after any destroy step, whatever the mode.
        item.Dispose();
    }
}
