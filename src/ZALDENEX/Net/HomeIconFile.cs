using System;
using MeldavelMC.Unity.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// The home screen's event icons: one file fetched from the event data folder of the server
	/// and cached beside the event packs, so clearing the event cache clears it too. The event
	/// storage clears it whenever an event pack changes; the next boot fetches it again.
	/// </summary>
	public class HomeIconFile
	{
		private const string NET_TAG = "HomeIcon";
		private const string FILE_NAME = "home_icon.dat";

		public static string LocalFilePath { get { return ClientDefine.EventDirectoryPath + FILE_NAME; } }

		public bool IsExistCache()
		{
			return ZALDENEX.IO.File.Exists( LocalFilePath );
		}

		public void ClearLocalCache()
		{
			ZALDENEX.IO.File.Delete( LocalFilePath );
		}

		/// <summary>
		/// Fetches and stores the file in the background; didEnd is called when the fetch ends, stored
		/// or not. A failed fetch leaves no cache, so the next boot tries again; full storage is
		/// reported to the app.
		/// </summary>
		public void Load( Action didEnd )
		{
			VersionManager verMgr = ZALDENEXApp.SharedInstance.VersionManager;
			string url = verMgr.AddLocalize( verMgr.GetAccessURLBase( VersionType.eventdata, FileType.asset ) ) + FILE_NAME;
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.Begin.GetNetPriority(), url, MCDownloadDataType.Begin.ToString(), ( con ) => {
				if( !con.IsError )
				{
					try
					{
						ZALDENEX.IO.File.WriteAllBytes( LocalFilePath, con.WWW.bytes );
					}
					catch( Exception e )
					{
						if( e.GetType() == typeof( System.IO.IOException ) ) ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
						else UnityEngine.Debug.LogWarning( "[HomeIconFile] " + e.Message );
					}
				}
				didEnd();
			} );
		}
	}
}
