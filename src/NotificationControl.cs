/*
 * Manages push-token registration and one local notification for when action points are fully
 * recovered. A single instance persists across scenes. At startup it cancels scheduled
 * notifications and registers with GCM, on pause or quit it schedules the recovery notification,
 * and on resume it cancels again. Notification calls go through a native plugin object that is
 * created once and cached statically.
 */
using UnityEngine;

public class NotificationControl : MonoBehaviour
{
	public static NotificationControl instance;
	private static AndroidJavaObject _androidObject;
	private static readonly string PROJECT_NUMBER = "YOUR_GCM_PROJECT_NUMBER";

	/// <summary>
	/// GCMからデバイスを取得する
	/// </summary>
	/// <returns>
	/// デバイスID。デバイスを取得できない場合はnull。
	/// </returns>
	public string GetDeviceToken()
	{
		AndroidJavaObject plugin = new AndroidJavaObject( "jp.co.meldavel.gcmplugin.GCMPlugin");

		string regId = plugin.Call<string>("GetRegistrationId");
		if ( null == regId)
		{
			return null;
		}

		return regId;
	}

    #region Android向けメソッド

    /// <summary>
    /// JARファイルからインスタンスを取得する
    /// </summary>
    /// <value>インスタンス.</value>
    private static AndroidJavaObject LocalNotificationObj
    {
        get
        {
            // Created and initialized on first use only; later calls reuse the same object.
            if( _androidObject == null )
            {
				_androidObject = new AndroidJavaObject("jp.co.meldavel.localnotificationplugin.LocalNotificationPlugin");
                _androidObject.Call("Init");
            }

            return _androidObject;    
        }
    }

    #endregion

	void Awake ()
	{
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
		
		// 起動時に250の制限に引っかかるのを防ぐためゴミを全部消す
		ClearNotification ();
		//GCM登録
		RegisterToken ();
	}

	void OnApplicationPause ( bool bEvent )
	{
		if( bEvent )
		{
			// Going to the background schedules the notification and returning cancels it, so a
			// pending notification is dropped once the player comes back.
			PushLocalNotification();
		}
		else
		{
			ClearNotification();
		}
	}

	/**
	 * GCMへのデバイストークン取得
	 * 
	 * GCMに登録しているプロジェクトナンバーを引数に指定する
	 */
	private void RegisterToken ()
	{
		AndroidJavaObject plugin = new AndroidJavaObject( "jp.co.meldavel.gcmplugin.GCMPlugin");
		plugin.Call( "Register", PROJECT_NUMBER);
	}

	//ゲーム終了時にスケジュールを追加する
	private void OnApplicationQuit()
	{
		PushLocalNotification();
	}

	//ローカル通知登録処理（省略しない）
	private void PushSchedule(int id,long sec, string body, string action)
	{
		// Zero means no recovery time is pending, so nothing is scheduled.
		if (sec == 0)
		{
			return;
		}
		// The fire time is now plus sec, converted to Unix time; the title comes from the
		// NOTIFICATION_TITLE key.
		LocalNotificationObj.Call("ScheduleNotification",id, body,Localization.instance.Get("NOTIFICATION_TITLE"),body,(long)MeldavelMC.Unity.MCSystem.GetUnixTimeFrom( System.DateTime.Now.AddSeconds( sec ) ) );
	}

	//ローカル通知を追加する
	private void PushLocalNotification()
	{
		if (ZALDENEXNetManager.SharedInstance == null)
			return;

		// Cancels earlier schedules before adding the new one.
		LocalNotificationObj.Call("CancelNotification");

		PushSchedule( 1, SecondEnergyFullRecover(), Localization.instance.Get("NOTIFICATION_INFO_00"), Localization.instance.Get("NOTIFICATION_INFO_01") );
	}
	
	private long SecondEnergyFullRecover()
	{
		ZALDENEX.Net.RocPlayerSync rocPlayerSync = ZALDENEXNetManager.SharedInstance.NetCaches[ZALDENEX.Net.ServerClassCode.RocPlayerSync] as ZALDENEX.Net.RocPlayerSync;
		if( rocPlayerSync == null ) {
			return 0L;
		}

		// Seconds until full recovery: a recovery time of 1000 and a server time of 400 give 600,
		// and a time already past yields 0.
		long periodParam = (long)(rocPlayerSync.FullRecoveryTimeOfActionPoint - ZALDENEXNetManager.SharedInstance.ServerTime);

		if( periodParam < 0 ) {
			return 0L;
		}
		return periodParam;
	}
	
	private void ClearNotification()
	{
		LocalNotificationObj.Call("CancelNotification");
	}
}
