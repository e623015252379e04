/*
 * Keeps a per-device file that stores the logged-in account ID, AES-encrypted with the device's
 * Android ID as the key. The constructor reads the Android ID first, then sets up the public
 * directory under a hashed name built from it, then records whether the file exists. FilePath
 * joins that directory's root with a hashed file name. SaveRecord replaces any existing file and
 * refreshes the existence flag. LoadRecord decrypts and decodes the file as UTF-8.
 */
using ZALDENEX;
using System;
using System.IO;

public class PCRecord
{
	private string			m_FilePath;
	private bool			m_IsRecord;
	private PublicDirCtrl	m_PublicDirCtrl = new PublicDirCtrl();
	private string			m_AndroidID = string.Empty;

	public PCRecord()
	{
		// Must run before Init and before FilePath is first read, because both hashed names are
		// built from m_AndroidID.
		GetAndroidID();
		m_PublicDirCtrl.Init( ApplyAndroidIDToHashKey( DIR_NAME ) );
		
		CheckRecord();
	}
    
	private static readonly string	DIR_NAME	= "DeadMansCrossJP";
	private static readonly string	FILE_NAME	= "PCRecordJP";

	public string FilePath
	{
		get
		{
			// Built once and cached, so it keeps the Root that existed at first access.
			if( m_FilePath == null )
			{
				m_FilePath = m_PublicDirCtrl.Root + ApplyAndroidIDToHashKey( FILE_NAME );
			}
			return m_FilePath;
		}
	}

	public void CheckRecord()
	{
		// IsRecord returns this stored flag without touching the disk, so it only reflects changes
		// made through SaveRecord or a later CheckRecord.
		m_IsRecord = ZALDENEX.IO.File.Exists( FilePath );
	}

	public bool IsRecord()
	{
		return m_IsRecord;
	}
	
	/// <summary>
	/// 保存
	/// </summary>
	public void SaveRecord()
	{
		try
		{
			// The directory has to exist before the old file is removed and the new one written.
			m_PublicDirCtrl.MakeDir();
			DeleteFile();
			
			byte[] write_data = System.Text.Encoding.UTF8.GetBytes( ZALDENEXApp.SharedInstance.LocalData.Login.AccountID );
			MeldavelMC.Unity.IO.MCEncryptHelper.WriteToFileAES( write_data, m_AndroidID, FilePath );
			
			// Refreshes m_IsRecord so that IsRecord reports the file that was just written.
			CheckRecord();
		}
		catch( System.Exception sysException )
		{
			// Failures are only logged and the caller gets no result, so IsRecord keeps whatever
			// the last successful CheckRecord found.
			UnityEngine.Debug.LogWarning( "[PCRecord] Exception : " + ( sysException != null ? sysException.Message : "<null>" ) );
		}
    }
	
	/// <summary>
	/// ロード
	/// </summary>
	public string LoadRecord()
	{
		byte[] data = MeldavelMC.Unity.IO.MCEncryptHelper.ReadFromFileAES(m_AndroidID, FilePath);
		if( data == null )
		{
			return null;
		}
		return System.Text.Encoding.UTF8.GetString(data);
	}
	/// <summary>
	/// 削除
	/// </summary>
    public void DeleteFile()
	{
		if( ZALDENEX.IO.File.Exists( FilePath ) )
		{
			ZALDENEX.IO.File.Delete( FilePath );
		}
    }
    
    /// <summary>
    /// 端末ID取得
    /// </summary>
    private void GetAndroidID()
    {
    	UnityEngine.AndroidJavaClass	classUnityPlayer		= new UnityEngine.AndroidJavaClass("com.unity3d.player.UnityPlayer");
    	UnityEngine.AndroidJavaObject	currentActivity			= classUnityPlayer.GetStatic<UnityEngine.AndroidJavaObject>("currentActivity");
    	UnityEngine.AndroidJavaObject	objContentResolver		= currentActivity.Call<UnityEngine.AndroidJavaObject>("getContentResolver");
    	UnityEngine.AndroidJavaClass	classSecure				= new UnityEngine.AndroidJavaClass("android.provider.Settings$Secure");
    	string							android_id				= classSecure.GetStatic<string>("ANDROID_ID");
    	// This ID is both the AES key for the record and part of the input hashed into the
    	// directory and file names.
    	m_AndroidID = classSecure.CallStatic<string>("getString", objContentResolver, android_id);
    }
    
    private string ApplyAndroidIDToHashKey( string target )
	{
		// Hashes the name with the device ID appended, for example DIR_NAME followed by the ID, so
		// each device gets different names.
		return MeldavelMC.Unity.IO.MCEncryptHelper.ToHashKey( target + m_AndroidID );
	}
}
