using System;
using MeldavelMC.Unity.Net;
using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// The server's version table (fetched from the boot URL, the setting ZALDENEX_BOOT_URL): the
/// hosts for this app version, the app and store state, and the data versions. The data versions
/// last taken over (UpdateCurrentVersion) are kept in Caches/099/0v_c0.dat so that a later boot
/// can tell which caches went stale.
/// </summary>
public class VersionManager
{
	private const string NET_TAG = "VersionManager";
	private const string BOOT_URL_SETTING = "ZALDENEX_BOOT_URL";

	private Tm_version_list m_versionList;
	private Tm_version_list_list m_current;
	private int[] m_savedVersions;

	public int AppVersion
	{
		get { return ZALDENEXServerHelper.ClientVersions( ZALDENEXNetManager.SharedInstance.BootAccessServer ); }
	}

	/// <summary>API host of the resolved server; null before ResolveAccessServer.</summary>
	public string ApiHost
	{
		get { return ( m_current != null ) ? m_current.host_api : null; }
	}

	private static string SavedVersionPath
	{
		get { return ClientDefine.VersionDirectoryPath + "0v_c0.dat"; }
	}

	/// <summary>Fetches the version table; didEnd gets true on error.</summary>
	public void BootLoad( Action<bool> didEnd )
	{
		LoadSavedVersions();
		string url = Environment.GetEnvironmentVariable( BOOT_URL_SETTING );
		if( string.IsNullOrEmpty( url ) ) {
			UnityEngine.Debug.LogError( "VersionManager: " + BOOT_URL_SETTING + " is not set" );
			didEnd( true );
			return;
		}
		MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.Critical.GetNetPriority(), url, MCDownloadDataType.Critical.ToString(), con => {
			if( con.IsError ) {
				didEnd( true );
				return;
			}
			Tm_version_list list = new Tm_version_list();
			try {
				list.Parse( MsgPackHelper.Unpack( con.WWW.bytes ) );
			} catch( Exception e ) {
				UnityEngine.Debug.LogError( "VersionManager: unreadable version table: " + e.Message );
				didEnd( true );
				return;
			}
			m_versionList = list;
			didEnd( false );
		} );
	}

	/// <summary>True when the table has no row for this app version or names a newer app.</summary>
	public bool IsAppVersionUp()
	{
		Tm_version_list_list row = m_versionList.GetData();
		return row == null || row.android > AppVersion;
	}

	/// <summary>
	/// Takes the row of this app version; a row marked review sends the client to the review
	/// server. False when there is no row.
	/// </summary>
	public bool ResolveAccessServer()
	{
		Tm_version_list_list row = m_versionList.GetData();
		if( row == null ) {
			return false;
		}
		ZALDENEXNetManager.SharedInstance.BootAccessServer = ( row.review != 0 ) ? ZALDENEXServerHelper.EServer.Review : ZALDENEXServerHelper.EServer.Release;
		m_current = row;
		return true;
	}

	/// <summary>The data of this type changed since the last UpdateCurrentVersion.</summary>
	public bool IsVersionUp( VersionType type )
	{
		return m_current.GetVersion( type ) != m_savedVersions[(int)type];
	}

	public void UpdateCurrentVersion()
	{
		foreach( VersionType type in Enum.GetValues( typeof( VersionType ) ) ) {
			m_savedVersions[(int)type] = m_current.GetVersion( type );
		}
		if( !ZALDENEX.IO.Directory.Exists( ClientDefine.VersionDirectoryPath ) ) {
			ZALDENEX.IO.Directory.CreateDirectory( ClientDefine.VersionDirectoryPath );
		}
		ZALDENEX.IO.File.WriteAllBytes( SavedVersionPath, new MsgPack.BoxingPacker().Pack( m_savedVersions ) );
	}

	/// <summary>
	/// host_cdn + "/" + file|asset + "/" + the VersionType name + "/" + its version + "/".
	/// </summary>
	public string GetAccessURLBase( VersionType type, FileType fileType )
	{
		return m_current.host_cdn.TrimEnd( '/' ) + "/" + fileType.ToString() + "/" + type.ToString() + "/" + m_current.GetVersion( type ) + "/";
	}

	/// <summary>The URL of data that is the same for every language and OS.</summary>
	public string GetAccessURL( VersionType type, FileType fileType )
	{
		return GetAccessURLBase( type, fileType );
	}

	/// <summary>Adds the language folder ("00/" Japanese, "01/" English).</summary>
	public string AddLocalize( string url )
	{
		return url + Localization.instance.AssetDir();
	}

	/// <summary>
	/// For asset-bundle data whose packs are built per OS (the caller knows which): adds the OS
	/// folder ("02/" Android). Other data is the same for every OS.
	/// </summary>
	public string AddRuntimeOS( string url, VersionType type )
	{
		if( !type.ToString().StartsWith( "abundle_" ) ) {
			return url;
		}
		return url + ZALDENEXApp.RuntimeOS.ToString( "00" ) + "/";
	}

	/// <summary>The store page of this app version, else of the newest row.</summary>
	public string GetStoreURL()
	{
		Tm_version_list_list row = m_versionList.GetData() ?? m_versionList.items[m_versionList.items.Length - 1];
		return row.android_store_url;
	}

	/// <summary>Forgets the fetched table (the saved versions stay).</summary>
	public void Clear()
	{
		m_versionList = null;
		m_current = null;
	}

	/// <summary>Versions not saved yet read as -1, so every type counts as changed.</summary>
	private void LoadSavedVersions()
	{
		m_savedVersions = new int[Enum.GetValues( typeof( VersionType ) ).Length];
		for( int i = 0; i < m_savedVersions.Length; i++ ) {
			m_savedVersions[i] = -1;
		}
		if( !ZALDENEX.IO.File.Exists( SavedVersionPath ) ) {
			return;
		}
		object[] saved = MsgPackHelper.Unpack( ZALDENEX.IO.File.ReadAllBytes( SavedVersionPath ) );
		for( int i = 0; i < saved.Length && i < m_savedVersions.Length; i++ ) {
			m_savedVersions[i] = Convert.ToInt32( saved[i] );
		}
	}
}
