using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Game API side of the network: the sub-APIs (NetAPI), the received objects (NetCaches), the
/// server clock and the state shared by all API connections. Added by NetMng.
/// </summary>
public class ZALDENEXNetManager : MonoBehaviour
{
	public static ZALDENEXNetManager SharedInstance { get; private set; }

	/// <summary>True while no counted API request is running.</summary>
	public static bool IsReady
	{
		get { return SharedInstance != null && SharedInstance.m_connecting.Count == 0; }
	}

	public static string UserAgent
	{
		get { return "ZALDENEX/" + ZALDENEXApp.SharedInstance.AppVersion + " (" + ZALDENEXApp.DeviceModel + ")"; }
	}

	private List<ReqApiBase> m_connecting = new List<ReqApiBase>();
	private List<ReqApiBase> m_loadingShown = new List<ReqApiBase>();
	private ulong m_serverTime;
	private float m_serverTimeAt;

	public ZALDENEXNetAPI NetAPI { get; private set; }
	public NetCaches NetCaches { get; private set; }
	public ZALDENEXServerHelper.EServer BootAccessServer { get; set; }
	/// <summary>Set by a maintenance reply; stays set until SetDisableMaintenance or Reset.</summary>
	public bool IsMaintenance { get; private set; }
	/// <summary>Shows the now-loading view while an API request runs.</summary>
	public bool IsEnableLoadingDisp { get; set; }
	public bool IsForceNoDispServerErrorDialog { get; set; }
	public bool IsNoDisplayErrorDialog { get; set; }
	/// <summary>The reply being applied answers a dummy login (debug): it must not change saved state.</summary>
	public bool IsServerDummyResponse { get; private set; }

	/// <summary>Server time (unix seconds) of the last reply, advanced by the time since.</summary>
	public ulong ServerTime
	{
		get { return m_serverTime + (ulong)( Time.realtimeSinceStartup - m_serverTimeAt ); }
	}

	void Awake()
	{
		SharedInstance = this;
		Reset();
	}

	void OnDestroy()
	{
		if( SharedInstance == this ) {
			SharedInstance = null;
		}
	}

	/// <summary>
	/// Drops the received objects and the connection state, as after a fresh start.
	/// </summary>
	public void Reset()
	{
		for( int i = 0; i < m_loadingShown.Count; i++ ) {
			View_NowLoading.SharedInstance.IsVisibleLock = false;
		}
		m_loadingShown.Clear();
		m_connecting.Clear();
		NetAPI = new ZALDENEXNetAPI();
		NetCaches = new NetCaches();
		BootAccessServer = ZALDENEXServerHelper.EServer.Release;
		IsMaintenance = false;
		IsEnableLoadingDisp = true;
		IsForceNoDispServerErrorDialog = false;
		IsNoDisplayErrorDialog = false;
		IsServerDummyResponse = false;
	}

	public void SetDisableMaintenance()
	{
		IsMaintenance = false;
	}

	/// <summary>
	/// Counts the request as running (unless NetAPI.SkipConnect named its command) and shows the
	/// loading view when enabled.
	/// </summary>
	public void WillStartConnect( NetConnectInfo info )
	{
		if( NetAPI.ConsumeSkip( info.Api.Command ) ) {
			return;
		}
		m_connecting.Add( info.Api );
		if( IsEnableLoadingDisp ) {
			View_NowLoading.SharedInstance.IsVisibleLock = true;
			m_loadingShown.Add( info.Api );
		}
	}

	/// <summary>
	/// Builds the request's response from the reply (null bytes: no reply), applies a readable
	/// reply to the clock, the caches and the game state, then calls didEnd; after a server
	/// refusal, only once its error dialog is closed (unless the dialog is turned off).
	/// </summary>
	public void DidEndConnectHttps( NetRequest req, byte[] bytes, Action didEnd )
	{
		NetResponse res = req.ReceiveResultFromHttps( bytes );
		m_connecting.Remove( req.Api );
		if( m_loadingShown.Remove( req.Api ) ) {
			View_NowLoading.SharedInstance.IsVisibleLock = false;
		}

		if( res.ResultCode != ServerResultCode.NETWORK_ERROR ) {
			m_serverTime = res.ServerTime;
			m_serverTimeAt = Time.realtimeSinceStartup;
			if( res.ResultCode == ServerResultCode.ERR_MAINTENANCE || res.Find( ServerClassCode.RocMaintenance ) != null ) {
				IsMaintenance = true;
			}
			IsServerDummyResponse = req.Api.Command == NetCommand.REQ_API_USER_DUMMYLOGIN;
			NetCaches.Update( res );
			NetCommandApply.Apply( req.Api.Command, res );
		}

		if( res.IsServerError && !IsMaintenance && !IsForceNoDispServerErrorDialog && !IsNoDisplayErrorDialog ) {
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( "SYSTEM_ERROR_TIMEOUT", true, true, true );
			dialog.DidOk += () => {
				dialog.Dispose();
				didEnd();
			};
			return;
		}
		didEnd();
	}
}
