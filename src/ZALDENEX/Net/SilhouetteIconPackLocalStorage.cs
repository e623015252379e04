/*
 * Keeps silhouette icon packs on local storage in step with a server pack list, and downloads only
 * packs that are missing or whose version changed. CheckVersion drops the cached list after a
 * version up. DownloadVersionList loads the list from versionDB, or fetches and caches it.
 * CheckDownloadingNum compares the list with the local info DB and deletes outdated packs, and
 * BootLoad downloads the rest. Because m_infoList and m_dataInfoDB are shared, the calls must run
 * in that order, and each completion callback receives true on error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MeldavelMC.Unity.Net;
using ZALDENEX.IO;
using ZALDENEX.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// シルエットアイコンパック保存用ストレージ
	/// </summary>
	public class SilhouetteIconPackLocalStorage : IDownloadingAssets
	{
		/// <summary>
		/// Set by DownloadVersionList and read through Items by CheckDownloadingNum and
		/// DownloadPackData.
		/// </summary>
		private SilhouetteIconPackInfoList			m_infoList;
		/// <summary>
		/// Counts pack requests still pending; when it reaches zero the boot load ends as a
		/// success.
		/// </summary>
		private int									m_downloadCount;
		/// <summary>
		/// Callback of the running BootLoad. Null means no load is active or it has already ended,
		/// so DownloadPackData and EndProc stop early.
		/// </summary>
		private Action< bool >						m_didEnd;
		/// <summary>
		/// Local record of saved packs and their versions, stored under LocalPathOfInfo.
		/// </summary>
		private PackDataInfoDB< 
			SilhouetteIconPackDataInfo
		>											m_dataInfoDB	= new PackDataInfoDB< 
																		SilhouetteIconPackDataInfo
																	>( LocalPathOfInfo );

		//! ネットワークタグ
		private static readonly string				NET_TAG			= "SilhouetteIconPack";

		//! 管理バージョンタイプ
		private static readonly VersionType			VERTION_TYPE	= VersionType.abundle_silhouetteicon;

		//! バージョン管理バージョンのファイルタイプ
		private static readonly FileType			FILE_TYPE		= FileType.asset;

		//! ダウンロード必要性
		public bool IsNeedDownload{ get; private set; } 

		//! [ get ]	infoのローカルパス
		public static string	LocalPathOfInfo{ get{ return ClientDefine.SilhouetteIconDirectoryPath; } }

		//! [ get ]	シルエットアイコンのローカルパス
		public static string	LocalPathOfSilhouetteIcon{ get{ return ClientDefine.SilhouetteIconDirectoryPath + "_1"; } }

		//! 終了
		public static void	Dispose()
		{
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		// ローカルデータ全クリア
		public static void	Clear()
		{
			// Deletes both storage directories with their contents, the icon directory first.
			if( Directory.Exists( LocalPathOfSilhouetteIcon ) )
			{
				Directory.Delete( LocalPathOfSilhouetteIcon, true, false );
			}
			if( Directory.Exists( LocalPathOfInfo ) )
			{
				Directory.Delete( LocalPathOfInfo, true, false );
			}
		}

		//! バージョンチェック
		public void	CheckVersion( PackDataVersionListDB versionDB )
		{
			CheckLocalDirectory();

			// Without a version up, the list cached in versionDB stays valid and
			// DownloadVersionList reuses it.
			if( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( VERTION_TYPE ) )
			{
				return;
			}

			// Removing the entry keyed by ToString makes the next DownloadVersionList fetch the
			// list from the server.
			versionDB.Remove( ToString() );
		}

		//! バージョンリスト取得
		public void	DownloadVersionList(  PackDataVersionListDB versionDB, Action< bool > didEnd )
		{
			m_dataInfoDB.Clear();

			// A cached list is parsed and reported as a success without any network access.
			if( versionDB.Exists( ToString() ) )
			{
				m_infoList = new SilhouetteIconPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );

				didEnd( false );
			}
			else
			{
				MCNetManager.SharedInstance.StartConnectGet(
					SilhouetteIconPackLocalStorage.NET_TAG
					, MCDownloadDataType.Important.GetNetPriority()
					, BaseURL + "0_v_v_0.dat"
					, MCDownloadDataType.Important.ToString()
					, ( MCNetConnection con ) =>
						{
							if( con.IsError )
							{
								didEnd( true );
								return;
							}

							m_infoList = new SilhouetteIconPackInfoList();
							try
							{
								m_infoList.LoadFrom( con.WWW.bytes, true );
								versionDB.Add( ToString(), m_infoList.ToBinary() );
							}
							catch( Exception e )
							{
								// Only an exact IOException counts as lack of storage. It sets the
								// app error state without calling didEnd, while any other
								// exception reports an error.
								if( e.GetType() == typeof( System.IO.IOException ) )
								{
									ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
								}
								else
								{
									didEnd( true );
								}
								return;
							}
							didEnd( false );
						}
					);
			}
		}

		//! ダウンロード数をチェックし、保存されているデータの消去
		public void	CheckDownloadingNum( DownloadingProgessData progressData )
		{
			// With items A unsaved, B at version 2 against a saved version 1, and C matching, the
			// count is 2. B's record and files are deleted here.
			IsNeedDownload				= false;
			m_dataInfoDB.ReadFrom();

			int neeDownloadCount		= 0;

			foreach( var masterData in m_infoList.Items )
			{
				var versionStorage	= m_dataInfoDB.Get( masterData.ID );

				// 保存データがない
				if( versionStorage == null )
				{
					neeDownloadCount++;
					continue;
				}

				// バージョンが違う
				if( masterData.Version != versionStorage.Version )
				{
					// Without its record, the pack is treated as missing by DownloadPackData and
					// fetched again.
					m_dataInfoDB.Remove( masterData.ID );

					neeDownloadCount++;

					versionStorage.DeletePackData( LocalPathOfInfo
												, LocalPathOfSilhouetteIcon );
					continue;
				}
			}

			progressData.AddNeedDownlaodNum( neeDownloadCount );

			IsNeedDownload = neeDownloadCount > 0;
		}

		/// <summary>
		/// ブート起動時のダウンロードです。
		/// </summary>
		public void	BootLoad( DownloadingProgessData progressData, Action< bool > didEnd )
		{
			// Storing the callback arms the load, and EndProc clears it again.
			m_didEnd		= didEnd;

			DownloadPackData( progressData );
		}

		private string	BaseURL
		{
			get{ return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VERTION_TYPE, FILE_TYPE ); }
		}

		//! フォルダの存在チェック 無ければ作成
		private static void	CheckLocalDirectory()
		{
			if( !Directory.Exists( LocalPathOfInfo ) )
			{
				Directory.CreateDirectory( LocalPathOfInfo );
			}

			if( !Directory.Exists( LocalPathOfSilhouetteIcon ) )
			{
				Directory.CreateDirectory( LocalPathOfSilhouetteIcon );
			}
		}

		//! パックデータ全ダウンロード
		private void	DownloadPackData( DownloadingProgessData progressData )
		{
			// パックデータのダウンロード処理
			m_downloadCount		= 0;
			// Each pack without a record gets its own request and raises m_downloadCount before
			// that request starts.
			foreach( var itemInfo in m_infoList.Items )
			{
				// 処理中の中断対応
				if( m_didEnd == null )
				{
					return;
				}

				// 保存されているものはそのままに
				if( m_dataInfoDB.Get( itemInfo.ID ) != null )
				{
					continue;
				}

				DownloadPackData( itemInfo, BaseURL, progressData );
			}

			// With nothing to fetch, the load ends at once as a success.
			if( m_downloadCount <= 0 )
			{
				EndProc( true );
			}
		}

		private void	DownloadPackData( SilhouetteIconPackInfo info, string baseURL, DownloadingProgessData progressData )
		{
			m_downloadCount++;
			MCNetManager.SharedInstance.StartConnectGet(
				SilhouetteIconPackLocalStorage.NET_TAG
				, MCDownloadDataType.Important.GetNetPriority()
				, baseURL + info.ID.ToString() + ".dat"
				, MCDownloadDataType.Important.ToString()
				, ( MCNetConnection con ) =>
					{
						if( con.IsError )
						{
							// The first failed request stops all requests of this tag and ends the
							// load with an error. Any later EndProc call returns at once because
							// m_didEnd is null.
							MCNetManager.SharedInstance.StopForTag( SilhouetteIconPackLocalStorage.NET_TAG );
							EndProc( false );
							return;
						}

						var packData = new SilhouetteIconPackData();
						try
						{
							packData.LoadFrom( con.WWW.bytes );
							packData.WriteTo( LocalPathOfInfo, LocalPathOfSilhouetteIcon );

							// A record is added only after the pack files are written, so it means
							// the pack is complete on disk.
							m_dataInfoDB.Add( packData );
						}
						catch( Exception e )
						{
							if( e.GetType() == typeof( System.IO.IOException ) )
							{
								ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
							}
							else
							{
								EndProc( false );
							}
							return;
						}
						packData = null;
						Memory.GCCollect();

						progressData.AddDownloadEndNum( 1 );

						// With three packs requested the count starts at 3, and the third success
						// brings it to 0 and ends the load.
						if( --m_downloadCount <= 0 )
						{
							EndProc( true );
						}
					}
				);
		}

		/// <summary>
		/// Writes the info DB so packs saved before a failure are kept, clears it from memory, then
		/// calls m_didEnd once.
		/// </summary>
		private void	EndProc( bool bSuccess )
		{
			if( m_didEnd == null )
			{
				return;
			}

			if( !bSuccess )
			{
				MCNetManager.SharedInstance.StopForTag( NET_TAG );
			}

			try
			{
				m_dataInfoDB.WriteTo();
			}
			catch( Exception e )
			{
				if( e.GetType() == typeof( System.IO.IOException ) )
				{
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					// On lack of storage the callback is not called and stays set.
					return;
				}
				else
				{
					bSuccess = false;
				}
			}
			m_dataInfoDB.Clear();

			// The flag is inverted, so the callback receives true on failure.
			m_didEnd( !bSuccess );
			m_didEnd = null;
		}
	}
}
