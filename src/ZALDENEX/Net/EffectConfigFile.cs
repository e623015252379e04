using System;
using MeldavelMC.Unity.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// The battle effect settings: one file fetched from the battle effect folder of the server and
	/// cached beside the effect pack records, so clearing the effect cache clears it too.
	/// </summary>
	public class EffectConfigFile
	{
		private const string NET_TAG = "EffectConfig";
		private const string FILE_NAME = "effect_config.dat";

		public static string LocalFilePath { get { return ClientDefine.BattleEffectDirectoryPath + FILE_NAME; } }

		public bool IsExistCache()
		{
			return ZALDENEX.IO.File.Exists( LocalFilePath );
		}

		public void ClearLocalCache()
		{
			ZALDENEX.IO.File.Delete( LocalFilePath );
		}

		/// <summary>
		/// didEnd is called when the fetch ends, stored or not; a failed fetch leaves no cache, so
		/// the next boot tries again. Full storage is reported to the app.
		/// </summary>
		public void Load( Action didEnd )
		{
			string url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VersionType.abundle_battleeffect, FileType.asset ) + FILE_NAME;
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), url, MCDownloadDataType.Critical.ToString(), ( con ) => {
				if( !con.IsError )
				{
					try
					{
						ZALDENEX.IO.File.WriteAllBytes( LocalFilePath, con.WWW.bytes );
					}
					catch( Exception e )
					{
						if( e.GetType() == typeof( System.IO.IOException ) ) ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
						else UnityEngine.Debug.LogWarning( "[EffectConfigFile] " + e.Message );
					}
				}
				didEnd();
			} );
		}
	}
}
