/*
 * Front end for attribute icon atlases. Awake adds an AttributeIconAtlasManager to the same
 * GameObject and sets the size of its memory cache. The LoadAtlas overloads turn an icon type or
 * attribute number into an atlas file name and pass the loaded UIAtlas back through a callback.
 * Every cache-clearing call stops queued loads first.
 */
using UnityEngine;
using System;

using ZALDENEX.Net;

public class AttributeIconAssetManager : AssetManagerBase {
	
	public AttributeIconAtlasManager Atlas
	{
		get;
		private set;
	}
	
	public void ClearMemCache(string key)
	{
		StopLoad ();
		Atlas.ClearMemCache (key);
	}

	public void ClearMemCache()
	{
		StopLoad ();
		Atlas.ClearMemCache ();
	}
	
	public void ClearAll()
	{
		this.ClearMemCache ();
	}
	
	public void StopLoad()
	{
		Atlas.StopLoad ();
	}

	public enum EType : int
	{
		Attribute = 0,
		BattleIcon,
		Mission_Dungeon,
	}

	public void LoadAtlas( UISprite uiSprite, int attr )
	{
		LoadAtlas( delegate(UIAtlas atlas){
				// 属性アイコンの設定.
				uiSprite.atlas = atlas;
				// Two-digit zero padding: attr 5 gives "ATTR_05", attr 12 gives "ATTR_12", and 123
				// stays "ATTR_123".
				uiSprite.spriteName = "ATTR_" + attr.ToString("00");
			} );
	}
	
	public void LoadAtlas( Action<UIAtlas> didLoad, EType type = EType.Attribute )
	{
		// The enum name is appended to the prefix, so EType.BattleIcon loads "At_BattleIcon".
		LoadAtlas(ATLAS_FILE_NAME + type.ToString(), didLoad);
	}
	
	public void LoadAtlas( string fileName, Action<UIAtlas> didLoad )
	{
		Atlas.Load( fileName, (UIAtlas atlas)=>{
				if( didLoad != null )
				{
					didLoad( atlas );
				}
			});
	}

	// 起動時のLoad.
	public void BootLoad( ZALDENEX.Net.DownloadingProgessData progressData, Action<bool> didEnd )
	{
		do
		{
			m_didEndDelegate = didEnd;

			// 起動時のLoadでは 外部キャッシュDisable.
			Atlas.ClearMemCache();

			// The callback runs at once with false, right after the memory cache is cleared.
			m_didEndDelegate(false);
		}while(false);
	}

	void Awake()
	{
		Atlas = gameObject.AddComponent< AttributeIconAtlasManager >();
		Atlas.Init( AttributeIconPackLocalStorage.LocalPathOfAttributeIcon, this.GetAttributeIconCacheSize() );
	}
	
	void Start()
	{
	}

	readonly uint	CARD_ATLAS_CAPACITY				= 1;	// 属性アイコン.

	readonly string	ATLAS_FILE_NAME					= "At_";

	uint GetAttributeIconCacheSize()
	{
		uint cacheSize = this.CARD_ATLAS_CAPACITY;

		return cacheSize;
	}

	private Action<bool>	m_didEndDelegate;
}
