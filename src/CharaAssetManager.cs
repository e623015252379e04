using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Character art: the stand-up textures from the chara pack folder and the icon atlases from the
/// chara-icon pack folder, each through its own loader added in Awake.
/// </summary>
public class CharaAssetManager : AssetManagerBase
{
	private readonly uint TEXTURE_CAPACITY	= 4;
	private readonly uint ICON_CAPACITY		= 20;

	private CharaTextureManager		m_Texture;
	private CharaIconAtlasManager	m_Icon;

	// ===========================================

	public void ClearMemCache()
	{
		StopLoad();
		m_Texture.ClearMemCache();
		m_Icon.ClearMemCache();
	}

	public void ClearAll()
	{
		ClearMemCache();
	}

	public void StopLoad()
	{
		m_Texture.StopLoad();
		m_Icon.StopLoad();
	}

	// 常駐キャラ(解放しない立ち絵)の読み込み
	public void LoadIcon( Action didEnd )
	{
		m_Texture.LoadNoClearCache( didEnd );
	}

	// アイコンアトラスを読み込んでスプライトに設定(スプライト名はアトラス名)
	public void LoadIcon( UISprite sprite, string atlasName )
	{
		m_Icon.Load( atlasName, ( UIAtlas atlas ) =>
		{
			if( sprite == null )
			{
				return;
			}
			sprite.atlas = atlas;
			sprite.spriteName = atlasName;
		} );
	}

	// 立ち絵を読み込んでUITextureに設定. invert mirrors it left to right.
	public void LoadAsset( GameObject target, string texName, bool invert, Action didApply )
	{
		m_Texture.Load( texName, ( Texture tex ) =>
		{
			if( target == null )
			{
				return;
			}
			target.GetComponent<UITexture>().mainTexture = tex;
			Vector3 scale = target.transform.localScale;
			scale.x = Mathf.Abs( scale.x ) * ( invert ? -1.0f : 1.0f );
			target.transform.localScale = scale;
			if( didApply != null )
			{
				didApply();
			}
		} );
	}

	public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
	{
		// Only the memory caches are dropped; the packs were fetched by the storages.
		ClearMemCache();
		didEnd( false );
	}

	private void Awake()
	{
		m_Texture = gameObject.AddComponent<CharaTextureManager>();
		m_Texture.Init( CharaPackLocalStorage.LocalPathOfChara, TEXTURE_CAPACITY );
		m_Icon = gameObject.AddComponent<CharaIconAtlasManager>();
		m_Icon.Init( CharaIconPackLocalStorage.LocalPathOfCharaIcon, ICON_CAPACITY );
	}
}
