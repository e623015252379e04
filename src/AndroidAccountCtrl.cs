/*
 * Detects whether the Android device has a Google account registered. It gets the platform
 * AccountManager through the current activity's application and lists all accounts.
 * IsActiveAccount becomes true when any account's type is "com.google".
 */
using UnityEngine;


/// <summary>
/// Android端末内のアカウント情報を取得する
/// </summary>
public class AndroidAccountCtrl
{
	public AndroidAccountCtrl()
	{
	}

	public bool IsActiveAccount { private set; get; }

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		// Reset first so a repeated Init reports false when no Google account remains, including
		// when getAccounts returns null.
		IsActiveAccount = false;
		
		using( AndroidJavaClass cls = new AndroidJavaClass( "android.accounts.AccountManager" ) )
		using( AndroidJavaClass player = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) ) {
			
			AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaObject application = activity.Call<AndroidJavaObject> ("getApplication");
			AndroidJavaObject accMgr = cls.CallStatic<AndroidJavaObject> ("get", application);
			
			// 端末内のアカウント情報を取得
			AndroidJavaObject[] accounts = accMgr.Call<AndroidJavaObject[]>( "getAccounts" );
			
			// 端末内にアカウントが登録されていない場合は終了
			if( accounts == null )return;

			// Gmailが登録されているか判断する
			if( accounts.Length > 0 ) {
				for( int i = 0; i < accounts.Length; i++ ) {
					if( accounts[i].Get<string>("type").Equals( "com.google" ) )IsActiveAccount = true;
				}
			}

		}
	}
}
