using UnityEngine;

/// <summary>
/// カード情報パス 取得クラス
/// </summary>
public class CardResources
{
	/// <summary>
	/// static resource release
	/// </summary>
	public static void ReleaseLoadResources()
	{
		// Unloads every unreferenced asset, not just card art, so any caller still holding only a
		// weak reference loses it.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Resourcesからのパスを返す
	/// </summary>
	/// <param name="folderName"></param>
	/// <param name="baseCardId"></param>
	/// <returns></returns>
	public static string GetResourcesPath( string folderName, int baseCardId )
	{
		return GetTextureFolderPath() + folderName + "/" + MakeFileName( baseCardId );
	}

	/// <summary>
	/// file名
	/// </summary>
	/// <param name="baseCardId"></param>
	/// <returns></returns>
	public static string GetFileName( int baseCardId )
	{
		return MakeFileName( baseCardId );
	}

	/// <summary>
	/// TextureResourcePath
	/// </summary>
	/// <param name="baseCardId"></param>
	/// <returns></returns>
	public static string GetTexturePath( int baseCardId )
	{
		return GetResourcesPath( "Texture", baseCardId );
	}

	/// <summary>
	/// PrefabResourcePath
	/// </summary>
	/// <param name="baseCardId"></param>
	/// <returns></returns>
	public static string GetPrefabPath( int baseCardId )
	{
		return GetResourcesPath( "Prefab", baseCardId );
	}

	/// <summary>
	/// ResourcesからのfolderPath.
	/// </summary>
	/// <returns></returns>
	public static string GetTextureFolderPath()
	{
		return "Card/";
	}

	/// <summary>
	/// card情報から名前を調べる.
	/// </summary>
	/// <param name="baseCardId"></param>
	public static CardResourceData GetResourceData(int baseCardId)
	{
		// Only the file name is filled; the other two fields are always empty here.
		return new CardResourceData(MakeFileName(baseCardId), string.Empty, string.Empty);
	}

	/// <summary>
	/// cardパラメータからファイル名を作成して返す
	/// </summary>
	/// <returns></returns>
	public static string MakeFileName( int baseCardID )
	{
		// Only the low 20 bits are kept, so the id always fits five hex digits; ids differing only
		// above bit 19 share one file name.
		baseCardID &= 0xFFFFF;
		// Lower-case, zero-padded hex: id 0x1A3 gives "card001a3", and Texture paths become
		// "Card/Texture/card001a3".
		return "card" + baseCardID.ToString( "x5" );
	}
}
