using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Card atlases from the card pack folder: one atlas loader per CardResourceDefine.ESpriteType,
/// each with its own memory cache. A sprite type whose GC lock is released runs a GC collect after
/// each of its loads.
/// </summary>
public class CardAssetManager : AssetManagerBase
{
	private UIAtlasManager[]	m_Atlas;
	private bool[]				m_GCLock;

	// ===========================================

	public void ClearMemCache()
	{
		StopLoad();
		foreach( UIAtlasManager atlas in m_Atlas )
		{
			atlas.ClearMemCache();
		}
	}

	// 大きいカード以外(アイコン等)のキャッシュ解放
	public void ClearMemCacheSub( bool isStopLoad )
	{
		if( isStopLoad )
		{
			StopLoad();
		}
		for( int i = 0; i < m_Atlas.Length; i++ )
		{
			if( i != (int)CardResourceDefine.ESpriteType.eCard )
			{
				m_Atlas[ i ].ClearMemCache();
			}
		}
	}

	public void ClearAll()
	{
		ClearMemCache();
	}

	public void StopLoad()
	{
		foreach( UIAtlasManager atlas in m_Atlas )
		{
			atlas.StopLoad();
		}
	}

	public void LockGCCollect( bool isLock )
	{
		for( int i = 0; i < m_GCLock.Length; i++ )
		{
			m_GCLock[ i ] = isLock;
		}
	}

	// 種類別(ESpriteType順)
	public void LockGCCollect( bool[] isLock )
	{
		for( int i = 0; i < m_GCLock.Length && i < isLock.Length; i++ )
		{
			m_GCLock[ i ] = isLock[ i ];
		}
	}

	// タイトル用: ログインボーナスのカード以外のキャッシュを空ける
	public void PreLoadTitle()
	{
		ClearMemCacheSub( true );
	}

	// 図鑑用: 小カードを並べるため、他の種類のキャッシュを空ける
	public void PreLoadZukan()
	{
		StopLoad();
		for( int i = 0; i < m_Atlas.Length; i++ )
		{
			if( i != (int)CardResourceDefine.ESpriteType.eSmall )
			{
				m_Atlas[ i ].ClearMemCache();
			}
		}
	}

	public void LoadCardAtlas( CardResourceDefine.ESpriteType type, string fileName, Action<UIAtlas> didLoad )
	{
		int idx = (int)type;
		m_Atlas[ idx ].Load( fileName, ( UIAtlas atlas ) =>
		{
			if( !m_GCLock[ idx ] )
			{
				System.GC.Collect();
			}
			if( didLoad != null )
			{
				didLoad( atlas );
			}
		} );
	}

	/// <summary>
	/// Loads and sets the atlas on a sprite. With isAutoEnable the sprite is shown only when the
	/// atlas was found. A thread load reads the bundle off the main thread.
	/// </summary>
	public void LoadCardAtlas( CardResourceDefine.ESpriteType type, string fileName, UISprite sprite, Action<UIAtlas> didLoad, ResourceManagerBase.LoadType loadType, bool isAutoEnable )
	{
		m_Atlas[ (int)type ].IsUseThread = ( loadType == ResourceManagerBase.LoadType.Thread );
		LoadCardAtlas( type, fileName, ( UIAtlas atlas ) =>
		{
			if( sprite != null )
			{
				sprite.atlas = atlas;
				if( isAutoEnable )
				{
					sprite.enabled = ( atlas != null );
				}
			}
			if( didLoad != null )
			{
				didLoad( atlas );
			}
		} );
	}

	public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
	{
		// Only the memory caches are dropped; the packs were fetched by the storage.
		ClearMemCache();
		didEnd( false );
	}

	// ===========================================

	private void Awake()
	{
		int num = Enum.GetValues( typeof( CardResourceDefine.ESpriteType ) ).Length;
		m_Atlas = new UIAtlasManager[ num ];
		m_GCLock = new bool[ num ];
		for( int i = 0; i < num; i++ )
		{
			m_Atlas[ i ] = gameObject.AddComponent<UIAtlasManager>();
			m_Atlas[ i ].Init( CardPackLocalStorage.LocalPathOfCard, GetCacheSize( (CardResourceDefine.ESpriteType)i ) );
			m_GCLock[ i ] = true;
		}
	}

	private uint GetCacheSize( CardResourceDefine.ESpriteType type )
	{
		switch( type )
		{
		case CardResourceDefine.ESpriteType.eCard:	return 4;	// 大きいカード
		case CardResourceDefine.ESpriteType.eSmall:	return 40;	// 図鑑などの小カード
		default:									return 30;	// アイコン
		}
	}
}
