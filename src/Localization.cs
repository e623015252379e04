/*
 * Holds the key-to-text dictionary for one language and loads it from three sources: a bundled
 * Resources asset at Init, a file that BootLoad downloads and caches under DataDirectoryPath, and
 * that cached file when currentLanguage is set. Every load goes through Load, which reverses a
 * byte XOR, inflates zlib data, rebuilds the dictionary and broadcasts "OnLocalize" so UI labels
 * refresh. Init must run before BootLoad or the language setter, because DataDirectoryPath builds
 * every cache path. One instance survives scene loads, and callers reach it through instance or
 * the static Localize helpers, which return the key itself when no instance exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.IO;
using MeldavelMC.Unity.Net;

public class Localization : MonoBehaviour
{
	#region 変数


	private Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	/// <summary>
	/// When true, Get returns keys unchanged even if a translation is loaded.
	/// </summary>
	public bool IsAlwaysDispKey = false;
	public NCLanguage StartingLanguage;


    private const string NET_TAG = "localizeData";
    #endregion

    ///--------------------------------------------------------------------------------------------
    /// シングルトンパターン
    ///--------------------------------------------------------------------------------------------

    #region シングルトンパターン

    // マスターデータ取得用シングルトンインスタンス
    private static Localization mInst;

    /// <summary>
    /// シングルトンパターン実装プロパティ　
    /// こちらからアクセスするように
    /// </summary>
    public static bool isActive
    {
        get { return mInst != null; }
    }

    public static Localization instance
    {
        get
        {
            // もしインスタンスが無かった場合生成
            if (mInst == null)
            {
                // Covers access before this component's Awake or OnEnable has registered it; stays
                // null when no Localization exists in the scene.
                mInst = FindObjectOfType( typeof( Localization ) ) as Localization;
            }

            return mInst;
        }
    }


    #endregion

    public void Reset()
    {
		// Clearing the name lets CheckEnd assign StartingLanguage after the next BootLoad, since
		// it only sets the language when the name is null or empty.
		mLanguage = null;
    }

    public string currentLanguage
    {
        get
        {
			return mLanguage;
        }
        set
        {
			// Enum.IsDefined with a string matches an NCLanguage member name exactly, case
			// included; an unknown name empties the dictionary, so Get falls back to returning
			// keys.
			if( !Enum.IsDefined( typeof( NCLanguage ), value ) ) {
				Debug.LogError( "不正なローカライズ名：" + value );
				mDictionary.Clear();
				return;
			}

			mLanguage = value;
            // Reads the cached file for that language, so the file must already exist under
            // DataDirectoryPath; a read failure is thrown to the caller.
            LoadFromLocal( mLanguage );
		}
    }

	private string mLanguage;


	/// <summary>
	/// ローカル言語データの保存先フルパス
	/// </summary>
	public string DataDirectoryPath
	{
		get;
		private set;
	}

	/// <summary>
	/// 言語一覧
	/// </summary>
	public TextAsset[] Languages
	{
		get;
		private set;
	}

    public void Init(string dataDirectoryPath)
    {
        DataDirectoryPath = dataDirectoryPath;
		//言語の語群先頭のアセットをストレージに先行してロード
        var asset = Resources.Load( StartingLanguage.ToString(), typeof( TextAsset ) ) as TextAsset;
		if( asset != null )
		{
        	Load( asset.bytes );
		}
    }

	/// <summary>
	/// ローカルキャッシュデータの削除
	/// </summary>
	public void ClearLocalStorage()
	{
		if( Directory.Exists( DataDirectoryPath ) )
		{
			Directory.Delete( DataDirectoryPath, true, false );
		}
	}

	/// <summary>
	/// ローカルキャッシュの存在チェック
	/// </summary>
	public bool IsExistLocalStorage()
	{
		//ローカライズファイルの存在をチェックする
		var name = Enum.GetName( typeof( NCLanguage ), StartingLanguage );
		if( !File.Exists( ToLocalFilePath( name ) ) )
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// ローカル言語データのアセットバンドルディレクトリ名を返却
	/// </summary>
	public string AssetDir()
	{
        // Formats the enum's numeric value as at least two digits, for example value 3 gives "03/"
        // and 12 gives "12/".
        return ((int)StartingLanguage ).ToString( "00" ) + "/";
	}

	/// <summary>
	/// キーから翻訳ワードを取得
	/// </summary>
	public string Get(string key)
	{
		if(IsAlwaysDispKey == true)
		{
			return key;
		}
		string ret;
		if( mDictionary.TryGetValue( key, out ret ) )
			return ret;

		// These two keys have built-in Japanese text so the download and timeout messages still
		// show when no dictionary has loaded.
		if(key == "DOWNLOAD_ERROR_RETRY")
		{
			return "ダウンロードに失敗しました。\nリトライします。";
		}
		if(key == "SYSTEM_ERROR_VITA2")
		{
			return "システムタイムアウトにより\n通信エラーとなりました。\nタイトル画面へ戻ります。";
		}

		return key;
	}

	/// <summary>
	/// インデクサからキーをアクセス可能に
	/// </summary>
	public string this[string key]
	{
		get
		{
			return Get(key);
		}
	}

    #region private系

    ///-------------------------------------------------------------------
    /// privateメソッド
    ///-------------------------------------------------------------------

    /// <summary>
    /// Awake func.
    /// </summary>
	void Awake()
	{
		if (mInst == null)
		{
			mInst = this;
			// The first instance persists across scene loads and later copies destroy themselves,
			// keeping one dictionary in use.
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// OnEnable func.
    /// </summary>
    void OnEnable()
    {
        if (mInst == null)
            mInst = this;
    }

    /// <summary>
    /// OnDestroy func.
    /// </summary>
    void OnDestroy()
    {
        // Only the registered instance clears the static reference, so destroying a duplicate
        // leaves the live one in place.
        if (mInst == this)
            mInst = null;
    }

    /// <summary>
    /// すべての言語データを指定URL以下からローカルストレージにダウンロード
    /// </summary>
    public void BootLoad( string urlBase, Action<bool> didEnd )
	{
        var name = Enum.GetName(typeof(NCLanguage), StartingLanguage);
        // Only StartingLanguage is fetched, so mLoadNum starts at 1 and the first CheckEnd call
        // completes the boot.
        var names = new string[]{ name };

		mLoadNum = names.Length;
	    mUrlBase = urlBase;
		mDidEnd = didEnd;

		foreach( var n in names )
		{
            BootLoadEX(n);
        }
    }

    private void BootLoadEX(string name)
    {
        // An existing cached file skips the download and counts as finished.
        if( File.Exists( ToLocalFilePath( name ) ) )
        {
			CheckEnd();
        }
        else
        {
			// The request URL is urlBase followed by the language name and ".dat"; all requests
			// share NET_TAG so an error can stop them together.
			MCNetManager.SharedInstance.StartConnectGet( NET_TAG, MCDownloadDataType.LANGUAGE.GetNetPriority(), mUrlBase + name + ".dat"
                                                           , MCDownloadDataType.LANGUAGE.ToString(), ( con ) =>
			{
				if( con.IsError )
				{
					MCNetManager.SharedInstance.StopForTag( NET_TAG );

					// The callback's argument is true on failure and false on success.
					mDidEnd( true );
					return;
				}

				try
				{
					DidLoad( name, con.WWW.bytes );
				}
				catch( Exception e )
				{
					// An IOException from saving the file reports failure through didEnd without
					// stopping the other requests.
					if( e.GetType() == typeof( System.IO.IOException ) )
					{
						mDidEnd( true );
						return;
					}

					MCNetManager.SharedInstance.StopForTag( NET_TAG );

					mDidEnd( true );
					return;
				}
				CheckEnd();
				return;
			} );
        }
    }

    private bool CheckEnd()
    {
        // Pre-decrement counts this file as done; with mLoadNum at 1 it drops to 0 and the
        // completion code runs. Error paths call mDidEnd directly without decrementing.
        if( --mLoadNum > 0 )
            return false;


        try
        {
            // 現在の言語設定が解析できなかった場合デフォルトの言語を代入
            if( string.IsNullOrEmpty( currentLanguage ) )
                currentLanguage = StartingLanguage.ToString();
        }
        catch( Exception )
        {
            // Setting currentLanguage reads the cached file, so a missing or unreadable file ends
            // up here and is reported as failure.
            mDidEnd( true );
            return false;
        }

		mDidEnd( false );
        return true;
    }

	private void DidLoad( string name, byte[] data )
	{
		//ローカライズファイルを保存
		File.WriteAllBytes( ToLocalFilePath( name ), data );

		var sName = StartingLanguage.ToString();
		if( name == sName )
		{
			Load( data );
			mLanguage = sName;//開始時の言語IDを設定
		}
	}

	/// <summary>
	///ローカライズ言語データのIDを指定してローカルストレージからロード
	/// </summary>
	private void LoadFromLocal( string name )
	{
		Load( File.ReadAllBytes( ToLocalFilePath( name ) ) );
	}

	/// <summary>
	/// ローカルストレージから
	/// </summary>
    private void Load(byte[] data = null)
    {
		for( int i = 0; i < data.Length; i++ )
		{
			// Each byte is XORed with the same constant before zlib inflation, and the caller's
			// array is modified in place.
			data[i] = (byte)( (int)data[i] ^ 0xA5 );
		}
		var bytes = Ionic.Zlib.ZlibStream.UncompressBuffer( data );
		mDictionary = new ByteReader( bytes ).ReadDictionary();

		// UI全体にラベル替えてね、と分散伝書鳩を送る
		UIRoot.Broadcast("OnLocalize", this);
    }

    
	/// <summary>
	/// 言語情報のローカルストレージを返却
	/// </summary>
	private string ToLocalFilePath(string name)
	{
		// File names come from MCEncryptHelper.ToHashKey of the language name rather than the
		// plain name, so cached files are found only through this method.
		return DataDirectoryPath + "/" + MeldavelMC.Unity.IO.MCEncryptHelper.ToHashKey( name );
	}
    #endregion

    #region staticメソッド

	/// <summary>
	/// Localizeを指定して対応する内容を返却
	/// </summary>
	public static string Localize( string key )
	{
		return instance != null ? instance.Get( key ) : key;
	}

	/// <summary>
	/// Localizeを指定して対応する内容を所定の方式でパースして返却
	/// </summary>
	public static string Localize( string key, params object[] arg )
	{
		// The translated text is used as the format string, so placeholders such as {0} in it take
		// the arguments in order.
		return string.Format( Localize( key ), arg);
	}
	#endregion

	/// <summary>
	/// ローカル言語の更新等を行う際のURLベース
	/// </summary>
	private string mUrlBase;

	/// <summary>
	/// ロード終了まで残ってるファイル数
	/// </summary>
	private int mLoadNum;
	/// <summary>
	/// ロードを行った旨を知らせるデリゲート
	/// </summary>
	private Action<bool> mDidEnd;
}
