/*
 * Downloads map packs one at a time in a coroutine, then merges their split parts into the map
 * directory. The call order matches the other pack storages: CheckVersion, DownloadVersionList,
 * CheckDownloadingNum, then BootLoad. Each pack is addressed by ID plus SplitID; a download is
 * written to a temp directory and recorded in the split info database, and only after the whole
 * list is fetched does UnionFile read the temp files back and join each group of splits with
 * Union. m_didEnd is the shared running flag that EndProc clears, and the loops check it to stop
 * after a failure.
 */
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using System;
using System.Collections;
using ZALDENEX.IO;
using UnityEngine;

namespace ZALDENEX.Net
{
	public class MapPackLocalStorage : MonoBehaviour, IDownloadingAssets
	{
		private static readonly string		NET_TAG			= "MapPack";
		private static readonly VersionType	VERTION_TYPE	= VersionType.abundle_map;
		private static readonly FileType	FILE_TYPE		= FileType.asset;

		public bool IsNeedDownload					{ get; private set; }
		public static string LocalPathOfInfo		{ get { return ClientDefine.MapDirectoryPath; } }
		/// <summary>
		/// Holds downloaded splits until UnionFile merges them; it is deleted only after a union
		/// pass finishes without error.
		/// </summary>
		public static string LocalPathOfTemp		{ get { return ClientDefine.MapDirectoryPath + "Temp"; } }
		public static string LocalPathOfMap			{ get { return ClientDefine.MapDirectoryPath + "_10"; } }


		public static void Dispose()
		{
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		public static void Clear()
		{
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfMap ) ) Directory.Delete( LocalPathOfMap, true, false );
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfTemp ) ) Directory.Delete( LocalPathOfTemp, true, false );
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) Directory.Delete( LocalPathOfInfo, true, false );
		}

		private static void CreateTempDirectory()
		{
			if( !Directory.Exists( LocalPathOfTemp ) ) Directory.CreateDirectory( LocalPathOfTemp );
		}

		private static void DeleteTempDirectory()
		{
			if( Directory.Exists( LocalPathOfTemp ) ) Directory.Delete( LocalPathOfTemp, true, false );
		}

		public void CheckVersion( PackDataVersionListDB versionDB )
		{
			CheckLocalDirectory();
			// Removing the cached list on a version up makes DownloadVersionList fetch it again
			// from BaseURL.
			if( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( VERTION_TYPE ) ) return;
			versionDB.Remove( ToString() );
		}

		public void DownloadVersionList( PackDataVersionListDB versionDB, Action<bool> didEnd )
		{
			m_dataInfoDB.Clear();
			if( versionDB.Exists( ToString() ) )
			{
				m_infoList = new MapPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
				// didEnd's argument is an error flag, so false here means the cached list loaded.
				didEnd( false );
				return;
			}

			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.RESOURCE.GetNetPriority(),
				BaseURL + "0_v_v_0.dat", MCDownloadDataType.RESOURCE.ToString(),
				( con ) =>
				{
					if( con.IsError )
					{
						didEnd( true );
						return;
					}

					m_infoList = new MapPackInfoList();
					try
					{
						m_infoList.LoadFrom( con.WWW.bytes, true );
						versionDB.Add( ToString(), m_infoList.ToBinary() );
					}
					catch( Exception e )
					{
						// The check matches the exact type; an exact IOException sets the app's
						// lack-of-storage error and returns without calling didEnd.
						if( e.GetType() == typeof(System.IO.IOException) )
						{
							ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
							return;
						}

						didEnd( true );
						return;
					}
					
					didEnd( false );
				} );
		}

		public void CheckDownloadingNum( DownloadingProgessData progressData )
		{
			IsNeedDownload = false;
			// Reloads the split database from disk so both the counting below and BootLoad's skip
			// test see what is already stored.
			m_dataInfoDB.ReadFrom();

			int needDownloadNum = 0;
			MapPackDataInfo info;
			foreach( var v in m_infoList.Items )
			{
				// Entries are keyed by ID and SplitID together, so each split is counted and
				// replaced on its own.
				info = m_dataInfoDB.Get( v.ID, v.SplitID );
				if( info == null )
				{
					++needDownloadNum;
					continue;
				}

				if( v.Version == info.Version ) continue;
				m_dataInfoDB.Remove( v.ID, v.SplitID );
				info.DeletePackData( LocalPathOfInfo, LocalPathOfMap );
				++needDownloadNum;
			}

			progressData.AddNeedDownlaodNum( needDownloadNum );
			IsNeedDownload = needDownloadNum > 0;
		}

		public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
		{
			m_didEnd = didEnd;
			// The download runs as a coroutine, so this component must be on an active GameObject
			// for it to proceed.
			StartCoroutine( DownloadPackData( progressData ) );
		}



		private SplitPackDataInfoDB<MapPackDataInfo> m_dataInfoDB = new SplitPackDataInfoDB<MapPackDataInfo>( LocalPathOfInfo );
		private MapPackInfoList m_infoList;
		private int m_downloadCount;
		private Action<bool> m_didEnd;
		/// <summary>
		/// Set when a request starts and cleared by DidDownloadProc after the split is saved, so
		/// the coroutine issues the next request only once the previous one is handled.
		/// </summary>
		private bool m_isNowDownloading;
		/// <summary>
		/// Set by OnDestroy so a late Union callback leaves the coroutine's flags untouched.
		/// </summary>
		private bool m_isDestroyed;


		private string BaseURL		{ get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VERTION_TYPE, FILE_TYPE ); } }


		private static void CheckLocalDirectory()
		{
			if( !Directory.Exists( LocalPathOfInfo ) ) Directory.CreateDirectory( LocalPathOfInfo );
			if( !Directory.Exists( LocalPathOfMap ) ) Directory.CreateDirectory( LocalPathOfMap );
		}

		private IEnumerator DownloadPackData( DownloadingProgessData progressData )
		{
			CreateTempDirectory();
			
			m_downloadCount = 0;
			HomeIconFile homeIcon = new HomeIconFile();
			// The home icon loads ahead of the pack loop and adds one finished download to the
			// progress data when done.
			if( !homeIcon.IsExistCache() )
			{
				// ホームアイコンは常に先頭でキャッシュ
				homeIcon.Load( () => progressData.AddDownloadEndNum( 1 ) );
			}

			foreach( var v in m_infoList.Items )
			{
				if( m_didEnd == null ) yield break;

				if( m_dataInfoDB.Get( v.ID, v.SplitID ) != null ) continue;
				DownloadPackData( v, BaseURL, progressData );
				while( m_isNowDownloading ) yield return null;
				// 必ず1つ毎に待つ
				yield return null;
			}
			yield return null;

			// The temp directory was created at the start of this coroutine, so the union pass
			// normally runs even when nothing new was fetched; it then finds no temp files and
			// just deletes the directory.
			if( Directory.Exists( LocalPathOfTemp ) ) yield return StartCoroutine( UnionFile() );
			else EndProc( true );
		}

		private void DownloadPackData( MapPackInfo info, string baseURL, DownloadingProgessData progressData )
		{
			m_isNowDownloading = true;
			++m_downloadCount;
			// UnionFile looks for temp files under the same ID_SplitID.dat form.
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.RESOURCE.GetNetPriority(),
				baseURL + info.ID.ToString() + "_" + info.SplitID.ToString() + ".dat", MCDownloadDataType.RESOURCE.ToString(),
				( con ) =>
				{
					if( con.IsError )
					{
						MCNetManager.SharedInstance.StopForTag( NET_TAG );
						EndProc( false );
						return;
					}

					byte[]	_data	= con.WWW.bytes;
					// The coroutine's first step, the temp write, runs right away; its yield
					// delays the database update and progress count to the next frame.
					StartCoroutine( DidDownloadProc( _data, progressData ) );
				} );
		}

		private IEnumerator DidDownloadProc( byte[] data, DownloadingProgessData progressData )
		{
			Exception error = null;
			MapPackData packData = new MapPackData();
			// Exceptions go into a variable because C# forbids a yield inside a try block that has
			// a catch.
			try		{ packData.WriteToTemp( data, LocalPathOfInfo, LocalPathOfTemp ); }
			catch( Exception e ) { error = e; }
			yield return null;

			if	( error == null )
						m_dataInfoDB.Add( packData );
			else
			{
				// An exact IOException sets the app's lack-of-storage error; any other failure
				// ends the run as failed.
				if( error.GetType() == typeof(System.IO.IOException) )
				{
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
				}
				else
				{
					EndProc( false );
				}
				yield break;
			}
			packData = null;

			progressData.AddDownloadEndNum( 1 );
			--m_downloadCount;
			// Releases the wait loop in the download coroutine.
			m_isNowDownloading = false;
		}

		private IEnumerator UnionFile()
		{
			// A failure during downloading has already cleared m_didEnd, and EndProc then returns
			// at once.
			if( m_didEnd == null ) { EndProc( true ); yield break; }

			Exception error = null;
			MapPackData packData = new MapPackData();
			int SplitIDCount = 0;
			for( int i = 0; i < m_infoList.Items.Count; ++i )
			{
				string	ID			= m_infoList.Items[i].ID.ToString();
				string	SplitID		= m_infoList.Items[i].SplitID.ToString();
				string	fileName	= ID + "_" + SplitID + ".dat";

				if( m_didEnd == null ) yield break;
				// Splits stored by an earlier run have no temp file and are skipped, so they do
				// not count toward SplitIDCount.
				if( !File.Exists( LocalPathOfTemp + "/" + fileName ) ) continue;

				// 読み込み
				error = null;
				// Each loaded split goes into the same packData until its group is merged.
				try		{ packData.LoadFrom( File.ReadAllBytes( LocalPathOfTemp + "/" + fileName ) ); }
				catch( Exception e ) { error = e; }
				if( error != null )
				{
					UnionFileError();
					EndProc( false );
					yield break;
				}

				// 結合
				if( m_didEnd == null ) yield break;
				// SplitIDCount is compared before it increments, so Union runs on the loaded file
				// after SplitCount others: with SplitCount 2 the files counted 0, 1 and 2 load and
				// the third triggers it, and a successful callback resets the counter to 0.
				if( SplitIDCount++ == m_infoList.Items[i].SplitCount )
				{
					bool bErrorUnion = false;

					bool	bLoading = true;
					packData.Union( LocalPathOfMap,
						( bError ) =>
						{
							// After OnDestroy the flags stay unchanged; Unity stops coroutines of
							// a destroyed component.
							if( m_isDestroyed ) return;
							if( bError ) bErrorUnion = true;
							else SplitIDCount = 0;
							bLoading = false;
						} );
					while( bLoading ) yield return null;

					if( bErrorUnion )
					{
						UnionFileError();
						EndProc( false );
						yield break;
					}

					// A fresh MapPackData starts the next group once the merged one is released.
					packData = null;
					Memory.GCCollect();
					packData = new MapPackData();
				}

				// An extra collection on every even index limits memory while reading files.
				if( i % 2 == 0 ) Memory.GCCollect();
			}
			DeleteTempDirectory();

			packData = null;
			Memory.GCCollect();

			EndProc( true );
		}

		private void UnionFileError()
		{
			// The dialog's OK button disposes it and reboots the app, so a failed union is retried
			// from a restart.
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( "DOWNLOAD_ERROR_RETRY", true, true, true );
			dialog.DidOk += delegate() { dialog.Dispose();ZALDENEXApp.SharedInstance.Reboot(); };
		}

		private void EndProc( bool bSuccess )
		{
			// Clearing m_didEnd below makes any later call, such as a late network callback, do
			// nothing.
			if( m_didEnd == null ) return;

			if( !bSuccess ) MCNetManager.SharedInstance.StopForTag( NET_TAG );

			try
			{
				m_dataInfoDB.WriteTo();
			}
			catch( Exception e )
			{
				if( e.GetType() == typeof(System.IO.IOException) )
				{
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					return;
				}
				// Any other save failure turns a success into a reported error.
				bSuccess = false;
			}
			m_dataInfoDB.Clear();

			// The callback takes an error flag, hence the negation.
			m_didEnd( !bSuccess );
			m_didEnd = null;
		}

		private void OnDestroy()
		{
			m_isDestroyed = true;
		}
	}
}
