using System;
using MeldavelMC.Unity.Net;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One master table. It is downloaded once per version from
	/// GetAccessURL(its version type, file) + name + ".dat" and kept as Caches/001/name.dat. The
	/// file is one MessagePack array of row arrays, parsed by the class named like the table (a
	/// table without a class is only kept).
	/// </summary>
	public class ParamFile
	{
		private const string NET_TAG = "ParamFile";

		private Action<ParamFile> m_didLoadComplete;

		public ParamFile( ParamName name, Action<ParamFile> didLoadComplete )
		{
			Name = name;
			m_didLoadComplete = didLoadComplete;
		}

		public ParamName Name { get; private set; }
		public IMsgPack Data { get; private set; }
		public bool IsError { get; private set; }
		/// <summary>Called when the table had to be downloaded, after it was saved.</summary>
		public Action<ParamFile> DidDownloadDelegate { get; set; }

		private string LocalPath
		{
			get { return ClientDefine.ParameterDirectoryPath + Name.ToString() + ".dat"; }
		}

		public bool IsExistCache()
		{
			return ZALDENEX.IO.File.Exists( LocalPath );
		}

		public void ClearLocalCache()
		{
			ZALDENEX.IO.File.Delete( LocalPath );
		}

		/// <summary>Reads the cache, else downloads; then calls the load-complete callback.</summary>
		public void Load()
		{
			IsError = false;
			if( IsExistCache() ) {
				Parse( ZALDENEX.IO.File.ReadAllBytes( LocalPath ) );
				m_didLoadComplete( this );
				return;
			}
			string url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( Name.GetVersionType(), FileType.file ) + Name.ToString() + ".dat";
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.RESOURCE.GetNetPriority(), url, MCDownloadDataType.RESOURCE.ToString(), con => {
				if( con.IsError ) {
					IsError = true;
				} else {
					byte[] bytes = con.WWW.bytes;
					Parse( bytes );
					if( !IsError ) {
						if( !ZALDENEX.IO.Directory.Exists( ClientDefine.ParameterDirectoryPath ) ) {
							ZALDENEX.IO.Directory.CreateDirectory( ClientDefine.ParameterDirectoryPath );
						}
						ZALDENEX.IO.File.WriteAllBytes( LocalPath, bytes );
						if( DidDownloadDelegate != null ) {
							DidDownloadDelegate( this );
						}
					}
				}
				m_didLoadComplete( this );
			} );
		}

		/// <summary>An unreadable table is an error, and its cache is dropped so the next boot fetches it again.</summary>
		private void Parse( byte[] bytes )
		{
			try {
				object[] rows = MsgPackHelper.Unpack( bytes );
				Type type = Type.GetType( typeof( ParamFile ).Namespace + "." + Name.ToString() );
				Data = null;
				if( type != null ) {
					Data = (IMsgPack)Activator.CreateInstance( type );
					Data.Parse( rows );
				}
			} catch( Exception e ) {
				UnityEngine.Debug.LogError( "ParamFile " + Name.ToString() + ": " + e.Message );
				IsError = true;
				ClearLocalCache();
			}
		}
	}
}
