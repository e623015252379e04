using System;
using ZALDENEX.Net;

/// <summary>
/// Card-battle effect prefabs from the battle-effect pack folder, through a prefab loader added in
/// Awake.
/// </summary>
public class BattleEffectAssetManager : AssetManagerBase
{
	private readonly uint EFFECT_CAPACITY = 8;

	public ModelPrefabManager Prefab { get; private set; }

	public void ClearMemCache()
	{
		Prefab.StopLoad();
		Prefab.ClearMemCache();
	}

	public void ClearAll()
	{
		ClearMemCache();
	}

	public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
	{
		// Only the memory cache is dropped; the packs were fetched by the storage.
		Prefab.ClearMemCache();
		didEnd( false );
	}

	private void Awake()
	{
		Prefab = gameObject.AddComponent<ModelPrefabManager>();
		Prefab.Init( BattleEffectPackLocalStorage.LocalPathOfBattleEffect, EFFECT_CAPACITY );
	}
}
