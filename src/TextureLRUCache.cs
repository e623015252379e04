/*
 * An LRU cache of Textures keyed by string. Disposing an item only disposes the cache item and
 * makes no Unity destroy call on the texture.
 */
using UnityEngine;

using MeldavelMC.Unity;

//******************************************
// TextureLRUCache
//******************************************
sealed class TextureLRUCache : MCLRUCache<string ,Texture>
{
    public TextureLRUCache(uint capacity, bool gcCollectLock = false) : base(capacity, gcCollectLock){}

    protected override void DisposeItem(CacheItem item)
    {
        item.Dispose();
    }
}
