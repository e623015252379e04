/*
 * Fetches banner files from the server into a local directory and later loads them from there:
 * colosseum and campaign bundles, and the event billboard image. LoadFromServer builds the file
 * name from the banner type and the current game ids. It reuses a local copy if one exists, and
 * otherwise downloads the file and writes it. LoadFromLocal then reads the file named by
 * m_FileName, either as a texture or as an asset bundle holding a UIAtlas prefab. During a server
 * load the NowLoading view is locked visible, and each success or failure path releases the lock
 * again.
 */
using UnityEngine;
using System.Collections;
using System;
using ZALDENEX.IO;

using ZALDENEX.Net;
using MeldavelMC.Unity.Net;

public class BannerAssetManager : ResourceManagerBase
{
	public enum EBanner
	{
		eColosseum,
		eCampaign,
		eEventBillbord,

		eMax,
	};

	/// <summary>
	/// Set on the first LoadFromServer call with bFileClear, so the local directory is wiped at
	/// most once per instance.
	/// </summary>
	bool m_bClearLocalDir = false;


	/// <summary>
	/// Indexed by (int)EBanner, so the order must match the enum; eMax has no entry.
	/// </summary>
	readonly string[] s_FileName = new string[]
	{
		"Coliseum_",
		"Campaign_",
		"EventIcon",
	};

	public bool IsError{ get; private set; }
	string m_FileName = string.Empty;

	public BannerAssetManager()
	{
		IsError = false;
	}


	public string GetFileName( BannerAssetManager.EBanner type, int templateId )
	{
		// Template ids become eight lowercase hex digits, so eColosseum with 255 gives
		// "Coliseum_000000ff.dat". A negative id is left out, so eEventBillbord with -1 gives
		// "EventIcon.png".
		string strId = (templateId >= 0) ? templateId.ToString("x8") : string.Empty;
		return s_FileName[ (int)type ] + strId + DataExt( type );
	}




	string LocalDirectoryPath
	{
		get
		{
			return ClientDefine.BannerDirectoryPath;
		}
	}

	string BannerFilePath
	{
		get
		{
			return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VersionType.abundle_banner, FileType.asset);
		}
	}

	string DataExt( EBanner type )
	{
		switch( type )
		{
		case EBanner.eColosseum:
		case EBanner.eCampaign:
			return ".dat";
		case EBanner.eEventBillbord:
			return ".png";
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns false only for a campaign banner when no campaign is active. The event billboard
	/// gets an empty id and true.
	/// </summary>
	bool GetTempID(EBanner banner, out string strTempID )
	{
		strTempID = string.Empty;

		switch( banner )
		{
		case EBanner.eColosseum:
			{
				// With the colosseum closed, LastArenaId is used unless isArena is set, in which
				// case ArenaId is used. While the colosseum is open, its running TemplateID is
				// used.
				if( GameMng.Inst.ColosseumMng.GetState() == ColosseumDefine.EState.eClose  )
				{
					// 遊んだアリーナかプレイアブルスイーパーの戦績を表示する
					if( GameMng.Inst.RecentMng.isArena == false )
					{
						strTempID = GameMng.Inst.RecentMng.LastArenaId.ToString("x8");		// アリーナ終了後は遊んだアリーナのバナー.
					}
					else
					{
						strTempID = GameMng.Inst.RecentMng.ArenaId.ToString("x8");	// プレイアブルスイーパー.
					}
				}
				else
				{
					// 進行中のアリーナのバナー.
					strTempID = GameMng.Inst.ColosseumMng.TemplateID.ToString("x8");
				}
			}
			break;
		case EBanner.eCampaign:
			{
				if( GameMng.Inst.RecentMng.isCampaign == false )
				{
					return false;
				}
				strTempID = GameMng.Inst.RecentMng.CampaignId.ToString("x8");
			}
			break;

		default:
			strTempID = string.Empty;
			break;
		}
		return true;
	}



	// 外部からサーバへアクセスして、ダウンロードして保存するバージョン.
	public void LoadFromServer(BannerAssetManager.EBanner banner, Action<bool> didLoad, string filePath = null, bool bFileClear = true )
	{
		View_NowLoading.SharedInstance.IsVisibleLock = true;

		IsError = false;

		string uri = string.Empty;
		string fileName = string.Empty;
		if ( filePath  == null )
		{
			m_FileName = s_FileName[ (int)banner ];

			string strTempIDRange = string.Empty;
			if( GetTempID(banner,out strTempIDRange) == false )
			{
				didLoad( true );
				View_NowLoading.SharedInstance.IsVisibleLock = false;
				return;
			}
			m_FileName += strTempIDRange;
			m_FileName = m_FileName + DataExt( banner );

			uri = BannerFilePath + m_FileName;
		}
		else
		{
			// 末尾のファイル名部分だけ取り出す.
			String[]	array = filePath.Split(new Char[]{'/'});
			// Only the part after the last '/' is kept as the local name, so "a/b/c.png" gives
			// "c.png".
			m_FileName = array[array.Length -1];

			uri = filePath;
		}
		fileName = m_FileName;

		bool isAssetForceExpired = false;

		// ダウンロードしたものを保存する
		try
		{
			if (bFileClear && !m_bClearLocalDir)
			{
				this.ClearLocalFile();
				// For this call, the local-copy check below is skipped and the file is always
				// downloaded.
				isAssetForceExpired = true;
				m_bClearLocalDir = true;
			}

			// ローカルストレージが無ければ作る.
			if( Directory.Exists( LocalDirectoryPath ) == false )
			{
				Directory.CreateDirectory( LocalDirectoryPath );
			}
		}
        catch (Exception) {
			// On a file system failure the load reports failure and releases the loading lock.
			IsError = true;
			didLoad( false );
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			return;
        }

		// ローカルストレージにあったらそれを使う.
		if( !isAssetForceExpired )
		{
			// A file already in the local directory counts as success without any network access.
			if ( File.Exists(LocalDirectoryPath + fileName ) == true )
			{
				didLoad( true );
				View_NowLoading.SharedInstance.IsVisibleLock = false;
				return;
			}
		}


		//---------------------------------------------------------------------------
		// ここからサーバからのダウンロード.
		switch( banner )
		{
		case EBanner.eColosseum:
			// Only the colosseum banner lets the network layer show its error dialog. The flag is
			// reset to false when the response arrives.
			ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = false;
			break;
		case EBanner.eCampaign:
			ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;
			break;
		case EBanner.eEventBillbord:
			ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;
			break;
		}

		MCNetManager.SharedInstance.StartConnectGet
		(
			ToString(),
			(MCDownloadDataType.AssetBundle).GetNetPriority(),
			uri,
			MCDownloadDataType.AssetBundle.ToString(),
			( MCNetConnection con )=>{
				ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = false;
				if ( con.IsError )
				{
					IsError = true;
					didLoad( false );
					View_NowLoading.SharedInstance.IsVisibleLock = false;
					return;
				}

				// ダウンロードしたデータを保存
				StartCoroutine( DownloadEndProc( LocalDirectoryPath + fileName, con.WWW.bytes, didLoad ) );
			}
		);
	}
	IEnumerator DownloadEndProc( String filePath, byte[] data, Action<bool> didLoad )
	{
		Exception error = null;
		try
		{
			File.WriteAllBytes( filePath, data );
		}
		catch( Exception ex )
		{
			error = ex;
		}

		yield return null;	// 書き込み最終Frameに、APKからの下請けローディング呼ばれると性能悪い

		// If the write failed with exactly System.IO.IOException, the app enters its
		// LackOfLocalStorage error state and didLoad is never called, but the lock is still
		// released.
		if( error != null && error.GetType() == typeof( System.IO.IOException ) )
		{
			ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
			View_NowLoading.SharedInstance.IsVisibleLock = false;
			yield break;
		}

		didLoad( true );
		View_NowLoading.SharedInstance.IsVisibleLock = false;
	}
	// サーバからのDL終わり...
	//---------------------------------------------------------------------------


	// ローカルストレージからバナー読み込みバージョン.
	public void LoadFromLocal( BannerAssetManager.EBanner banner, Action<bool, UIAtlas> didLoad, string filePath = null )
	{
		LoadFromLocal< UIAtlas >( banner, didLoad, filePath );
	}

	public void LoadFromLocal< AssetType >( BannerAssetManager.EBanner banner, Action<bool, AssetType> didLoad, string filePath = null ) where AssetType : UnityEngine.Object
	{
		if ( filePath != null )
		{
			// 末尾のファイル名部分だけ取り出す.
			String[]	array = filePath.Split(new Char[]{'/'});
			m_FileName = array[array.Length -1];
		}
		// Without filePath, the name is the one left by the last LoadFromServer call, so that call
		// must come first for the same banner.
		string importPath = LocalDirectoryPath + m_FileName;
		if ( Directory.Exists( LocalDirectoryPath ) == false || File.Exists( importPath ) == false )
		{
			didLoad( false, null );
			return;
		}

		StartCoroutine( LoadFromLocalEx< AssetType >( importPath,
			(bool success, AssetType atlas) => {
				if( didLoad != null )
				{
					// A missing asset turns a successful read into a failure, for example when a
					// UIAtlas is requested from a bundle that has no prefab.
					success &= (atlas != null);
					didLoad( success, atlas );
				}
			} ) );
	}

	public void ClearLocalFile()
	{
		if (Directory.Exists(LocalDirectoryPath))
		{
			// After the recursive delete the directory is recreated at once. If it did not exist,
			// nothing happens here.
			Directory.Delete(LocalDirectoryPath, true, false);
			if ( Directory.Exists( LocalDirectoryPath ) == false )
			{
				Directory.CreateDirectory( LocalDirectoryPath );
			}
		}
	}




	IEnumerator LoadFromLocalEx<AssetType>( string fileName, Action<bool,AssetType> didEnd ) where AssetType : UnityEngine.Object
	{
		bool isTexture = this.IsTexture<AssetType>();

		WWW www = new WWW( "file://" + fileName );
		yield return www;
		bool bError = !( www.error == null );
		if( bError )
		{
			if( didEnd != null )
			{
				didEnd( false, null );
			}
		}
		else
		{
			if( didEnd != null )
			{
				if( isTexture )
				{
					didEnd( true, www.texture as AssetType );
				}
				else
				{
					string[] assetPath = www.assetBundle.GetAllAssetNames();
					GameObject game = null;
					for( int i = 0; i < assetPath.Length; i++ )
					{
						if( assetPath[ i ].Contains( ".prefab" ) )
						{
							game = www.assetBundle.LoadAsset( assetPath[ i ], typeof(GameObject) ) as GameObject;
							break;
						}
					}

					UIAtlas atlas = null;

					if( game != null )
					{
						atlas = game.GetComponent< UIAtlas >();
					}

					// The cast gives null when AssetType is neither UIAtlas nor a base of it, and
					// LoadFromLocal then reports that as failure.
					didEnd( true, atlas as AssetType );
					// Unload(false) frees the bundle after the callback but keeps the atlas
					// objects already loaded from it.
					www.assetBundle.Unload( false );
				}
			}
		}
		www.Dispose();
	}

	bool IsTexture<AssetType>() where AssetType:UnityEngine.Object
	{
		// Only exactly Texture, Texture2D and Texture3D count as textures; any other type, such as
		// RenderTexture, is read as an asset bundle.
		if( typeof(AssetType) == typeof(UnityEngine.Texture)  )
		{
			return true;
		}
		if( typeof(AssetType) == typeof(UnityEngine.Texture2D)  )
		{
			return true;
		}
		if( typeof(AssetType) == typeof(UnityEngine.Texture3D)  )
		{
			return true;
		}

		return false;
	}
}
