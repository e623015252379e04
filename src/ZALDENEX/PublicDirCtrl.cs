using UnityEngine;

namespace ZALDENEX
{
	/// <summary>
	/// A shared folder outside the app's own folders (on the device, public storage), here a
	/// folder directly under the data folder, beside the persistent and cache folders. Root ends
	/// with '/'.
	/// </summary>
	public class PublicDirCtrl
	{
		public string Root { get; private set; }

		public void Init( string dirName )
		{
			string dataDir = System.IO.Path.GetDirectoryName( Application.persistentDataPath.TrimEnd( '/', '\\' ) );
			Root = dataDir + "/" + dirName + "/";
		}

		public void MakeDir()
		{
			if( !ZALDENEX.IO.Directory.Exists( Root ) ) ZALDENEX.IO.Directory.CreateDirectory( Root );
		}
	}
}
