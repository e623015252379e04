/*
 * Downloads item icon packs and keeps them on local storage, tracked by a per-pack info database.
 * Callers drive it in order: CheckVersion prepares the directories and drops the cached pack list
 * when the version manager reports a version up, DownloadVersionList loads that list from
 * versionDB or the server, CheckDownloadingNum compares it against the local database and deletes
 * outdated packs, and BootLoad fetches every pack still absent. All requests run in parallel and
 * m_downloadCount counts the unfinished ones, so the last successful callback ends the run through
 * EndProc, which saves the database and reports to the caller once.
 */
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using System;
using ZALDENEX.IO;

namespace ZALDENEX.Net
{
	public class ItemIconPackLocalStorage : IDownloadingAssets
	{
		private static readonly string		NET_TAG			= "ItemIconPack";
		private static readonly VersionType	VERTION_TYPE	= VersionType.abundle_itemicon;
		private static readonly FileType	FILE_TYPE		= FileType.asset;

		public bool IsNeedDownload					{ get; private set; }
		public static string LocalPathOfInfo		{ get { return ClientDefine.ItemIconDirectoryPath; } }
		public static string LocalPathOfItemIcon	{ get { return ClientDefine.ItemIconDirectoryPath + "_1"; } }


		public static void Dispose()
		{
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		public static void Clear()
		{
			// Pack contents are deleted before the info directory that records them.
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfItemIcon ) ) Directory.Delete( LocalPathOfItemIcon, true, false );
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) Directory.Delete( LocalPathOfInfo, true, false );
		}

		public void CheckVersion( PackDataVersionListDB versionDB )
		{
			CheckLocalDirectory();
			// With no version up the cached list in versionDB stays valid and DownloadVersionList
			// will reuse it; otherwise removing it forces a fresh download.
			if( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( VERTION_TYPE ) ) return;
			versionDB.Remove( ToString() );
		}

		public void DownloadVersionList( PackDataVersionListDB versionDB, Action<bool> didEnd )
		{
			m_dataInfoDB.Clear();
			// Throughout this class didEnd receives true for an error and false for success.
			if( versionDB.Exists( ToString() ) )
			{
				m_infoList = new ItemIconPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString() ), false );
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

					m_infoList = new ItemIconPackInfoList();
					try
					{
						m_infoList.LoadFrom( con.WWW.bytes, true );
						// The parsed list is stored back under the same key, so later runs take
						// the cached branch above.
						versionDB.Add( ToString(), m_infoList.ToBinary() );
					}
					catch( Exception e )
					{
						// The check matches the exact type, so IOException subclasses take the
						// generic failure branch; an exact IOException sets the app's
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
			// Reloads the local info database from disk; BootLoad relies on this state to skip
			// packs already present, so this runs after DownloadVersionList has set m_infoList and
			// before BootLoad.
			m_dataInfoDB.ReadFrom();

			int needDownloadNum = 0;
			ItemIconPackDataInfo info;
			foreach( var v in m_infoList.Items )
			{
				info = m_dataInfoDB.Get( v.ID );
				if( info == null )
				{
					++needDownloadNum;
					continue;
				}

				// Example: list items A, B and C where A matches its stored version, B differs and
				// C is absent give a count of 2, and B's entry and files are removed so BootLoad
				// treats it as missing.
				if( v.Version == info.Version ) continue;
				m_dataInfoDB.Remove( v.ID );
				info.DeletePackData( LocalPathOfInfo, LocalPathOfItemIcon );
				++needDownloadNum;
			}

			progressData.AddNeedDownlaodNum( needDownloadNum );
			IsNeedDownload = needDownloadNum > 0;
		}

		public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
		{
			m_didEnd = didEnd;
			DownloadPackData( progressData );
		}



		private PackDataInfoDB<ItemIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<ItemIconPackDataInfo>( LocalPathOfInfo );
		private ItemIconPackInfoList m_infoList;
		private int m_downloadCount;
		private Action<bool> m_didEnd;


		private string BaseURL		{ get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VERTION_TYPE, FILE_TYPE ); } }


		private static void CheckLocalDirectory()
		{
			if( !Directory.Exists( LocalPathOfInfo ) ) Directory.CreateDirectory( LocalPathOfInfo );
			if( !Directory.Exists( LocalPathOfItemIcon ) ) Directory.CreateDirectory( LocalPathOfItemIcon );
		}

		private void DownloadPackData( DownloadingProgessData progressData )
		{
			m_downloadCount = 0;
			foreach( var v in m_infoList.Items )
			{
				// EndProc clears m_didEnd, so a failure reported during this loop stops further
				// requests.
				if( m_didEnd == null ) return;

				if( m_dataInfoDB.Get( v.ID ) != null ) continue;
				DownloadPackData( v, BaseURL, progressData );
			}

			// Nothing was missing, so the run finishes at once with success.
			if( m_downloadCount <= 0 ) EndProc( true );
		}

		private void DownloadPackData( ItemIconPackInfo info, string baseURL, DownloadingProgessData progressData )
		{
			++m_downloadCount;
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.RESOURCE.GetNetPriority(),
				baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.RESOURCE.ToString(),
				( con ) =>
				{
					if( con.IsError )
					{
						// One failed pack cancels every other request under this tag and ends the
						// whole run as failed.
						MCNetManager.SharedInstance.StopForTag( NET_TAG );
						EndProc( false );
						return;
					}

					ItemIconPackData packData = new ItemIconPackData();
					try
					{
						packData.LoadFrom( con.WWW.bytes );
						packData.WriteTo( LocalPathOfInfo, LocalPathOfItemIcon );
						m_dataInfoDB.Add( packData );
					}
					catch( Exception e )
					{
						if( e.GetType() == typeof(System.IO.IOException) )
						{
							ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
							return;
						}

						EndProc( false );
						return;
					}
					// The pack's bundle list is released and a collection forced before the next
					// callback loads another pack.
					packData.ABundleList.Clear();
					packData = null;
					Memory.GCCollect();

					progressData.AddDownloadEndNum( 1 );
					// Only the callback that brings the outstanding count to zero reports success.
					if( --m_downloadCount <= 0 ) EndProc( true );
				} );
		}

		private void EndProc( bool bSuccess )
		{
			// m_didEnd doubles as the running flag: clearing it below makes later calls, such as
			// callbacks arriving after a failure, do nothing.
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
	}
}
