/*
 * Downloads model packs into local storage and keeps a per-pack info database in step with the
 * server's list. Callers run CheckVersion, DownloadVersionList, CheckDownloadingNum and BootLoad
 * in that order; the list and database loaded by the earlier calls decide which packs BootLoad
 * requests. All missing packs are requested at once, m_downloadCount tracks the unfinished ones,
 * and EndProc saves the database and reports once through m_didEnd, which it then clears.
 */
using MeldavelMC.Unity;
using MeldavelMC.Unity.Net;
using System;
using ZALDENEX.IO;

namespace ZALDENEX.Net
{
	public class ModelPackLocalStorage : IDownloadingAssets
	{
		private static readonly string		NET_TAG			= "ModelPack";
		private static readonly VersionType	VERTION_TYPE	= VersionType.abundle_model;
		private static readonly FileType	FILE_TYPE		= FileType.asset;

		public bool IsNeedDownload					{ get; private set; }
		public static string LocalPathOfInfo		{ get { return ClientDefine.ModelDirectoryPath; } }
		public static string LocalPathOfModel		{ get { return ClientDefine.ModelDirectoryPath + "_12"; } }


		public static void Dispose()
		{
			MCNetManager.SharedInstance.StopForTag( NET_TAG );
		}

		public static void Clear()
		{
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfModel ) ) Directory.Delete( LocalPathOfModel, true, false );
			if( ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) Directory.Delete( LocalPathOfInfo, true, false );
		}

		public void CheckVersion( PackDataVersionListDB versionDB )
		{
			CheckLocalDirectory();
			if( !ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp( VERTION_TYPE ) ) return;
			// Removing the cached list makes DownloadVersionList fetch it again from BaseURL.
			versionDB.Remove( ToString() );
		}

		public void DownloadVersionList( PackDataVersionListDB versionDB, Action<bool> didEnd )
		{
			m_dataInfoDB.Clear();
			// A cached list skips the network and reports success at once; didEnd's argument means
			// error.
			if( versionDB.Exists( ToString() ) )
			{
				m_infoList = new ModelPackInfoList();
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

					m_infoList = new ModelPackInfoList();
					try
					{
						m_infoList.LoadFrom( con.WWW.bytes, true );
						// Caching the parsed list lets later runs take the branch above.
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
			// Reads the stored database, which must happen after DownloadVersionList has set
			// m_infoList and before BootLoad uses the database to skip packs.
			m_dataInfoDB.ReadFrom();

			int needDownloadNum = 0;
			ModelPackDataInfo info;
			foreach( var v in m_infoList.Items )
			{
				info = m_dataInfoDB.Get( v.ID );
				if( info == null )
				{
					++needDownloadNum;
					continue;
				}

				// Any version difference, not only an older one, deletes the pack's files and
				// entry and counts it for download; for example one missing and one changed pack
				// give 2.
				if( v.Version == info.Version ) continue;
				m_dataInfoDB.Remove( v.ID );
				info.DeletePackData( LocalPathOfInfo, LocalPathOfModel );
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



		private PackDataInfoDB<ModelPackDataInfo> m_dataInfoDB = new PackDataInfoDB<ModelPackDataInfo>( LocalPathOfInfo );
		private ModelPackInfoList m_infoList;
		private int m_downloadCount;
		private Action<bool> m_didEnd;


		private string BaseURL	{ get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VERTION_TYPE, FILE_TYPE ); } }


		private static void CheckLocalDirectory()
		{
			if( !Directory.Exists( LocalPathOfInfo ) ) Directory.CreateDirectory( LocalPathOfInfo );
			if( !Directory.Exists( LocalPathOfModel ) ) Directory.CreateDirectory( LocalPathOfModel );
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

			// An empty or fully current list ends the run at once with success.
			if( m_downloadCount <= 0 ) EndProc( true );
		}

		private void DownloadPackData( ModelPackInfo info, string baseURL, DownloadingProgessData progressData )
		{
			// Each request adds one here and its successful callback takes one away.
			++m_downloadCount;
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.RESOURCE.GetNetPriority(),
				baseURL + info.ID.ToString() + ".dat", MCDownloadDataType.RESOURCE.ToString(),
				( con ) =>
				{
					if( con.IsError )
					{
						MCNetManager.SharedInstance.StopForTag( NET_TAG );
						EndProc( false );
						return;
					}

					ModelPackData packData = new ModelPackData();
					try
					{
						packData.LoadFrom( con.WWW.bytes );
						packData.WriteTo( LocalPathOfInfo, LocalPathOfModel );
						m_dataInfoDB.Add( packData );
					}
					catch( Exception e )
					{
						// Any parse or write failure first cancels the remaining requests under
						// this tag.
						MCNetManager.SharedInstance.StopForTag( NET_TAG );

						if( e.GetType() == typeof(System.IO.IOException) )
						{
							// An exact IOException only sets the app's lack-of-storage error;
							// other exceptions end the run as failed.
							ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
						}
						else
						{
							EndProc( false );
						}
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
			// m_didEnd doubles as the running flag, so only the first call after BootLoad does any
			// work.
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
