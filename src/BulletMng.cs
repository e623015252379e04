/*
 * Tracks a six-round magazine and the waits between shots. A caller runs UseBullet, then
 * ReloadAction to start a wait, and Exec each frame to count the wait down. When the wait after
 * the last round ends, Exec refills all six rounds. Every state change is pushed to UIBulletMng,
 * which must be assigned before Init or any other call.
 */
using UnityEngine;

/// <summary>
/// 弾の管理。1発撃つごとに少し装填時間があり、弾切れになると全弾を装填する。
/// 時間は Time.deltaTime (ポーズで止まる)。
/// </summary>
public class BulletMng
{
	public const int BULLET_MAX = 6;
	private const float RELOAD_TIME = 1.5f;		// 弾切れからの装填時間
	private const float SHOT_INTERVAL = 0.3f;	// 1発ごとの装填時間
	private const float BULLET_LIFE = 1.0f;		// 外れた弾が消えるまで
	private const string BULLET_PREFAB = "Hunt/Effect/ShotBullet";

	private int m_Num = BULLET_MAX;
	private float m_LoadTime = 0f;
	private bool m_IsReload = false;
	private bool m_IsDispReload = true;

	public UIBulletMng UIBulletMng { get; set; }

	public void Init()
	{
		m_Num = BULLET_MAX;
		m_LoadTime = 0f;
		m_IsReload = false;
		UIBulletMng.SetBulletNum( m_Num );
		UpdateReloadDisp();
	}

	public bool IsLoading()
	{
		return m_LoadTime > 0f;
	}

	/// <summary>1発使う。装填中・弾切れは撃てない。isDebug なら減らない</summary>
	public bool UseBullet( bool isDebug )
	{
		// No shot is allowed while a wait runs or the magazine is empty. Debug shots keep the
		// count but still refresh the UI.
		if( IsLoading() || m_Num <= 0 ) return false;
		if( !isDebug ) m_Num--;
		UIBulletMng.SetBulletNum( m_Num );
		return true;
	}

	/// <summary>撃った後の装填開始</summary>
	public void ReloadAction()
	{
		// An empty magazine after the shot means the long full reload; otherwise only the short
		// per-shot wait applies.
		m_IsReload = ( m_Num <= 0 );
		m_LoadTime = m_IsReload ? RELOAD_TIME : SHOT_INTERVAL;
		UIBulletMng.Button.SetShootBullet( false, true );
		UpdateReloadDisp();
	}

	public void Exec()
	{
		if( m_LoadTime <= 0f ) return;
		m_LoadTime -= Time.deltaTime;
		// With 0.3 left and a 0.2 frame, 0.1 remains and the method returns. The next frame
		// crosses zero and re-enables shooting.
		if( m_LoadTime > 0f ) return;
		if( m_IsReload ) {
			m_Num = BULLET_MAX;
			m_IsReload = false;
			UIBulletMng.SetBulletNum( m_Num );
		}
		UIBulletMng.Button.SetShootBullet( true, true );
		UpdateReloadDisp();
	}

	public void ChargeBulletMax()
	{
		m_Num = BULLET_MAX;
		m_LoadTime = 0f;
		m_IsReload = false;
		UIBulletMng.SetBulletNum( m_Num );
		UpdateReloadDisp();
	}

	public void SetReloadingDisp( bool disp )
	{
		m_IsDispReload = disp;
		UpdateReloadDisp();
	}

	/// <summary>外れた弾: 照準の位置からカメラの向きに飛ばす</summary>
	public void CreateBullet()
	{
		GameObject prefab = MCSceneAssets.Load<GameObject>( BULLET_PREFAB );
		GameObject shotPos = GameObject.Find( "BulletShotPos" );
		if( prefab == null || shotPos == null ) return;
		GameObject bullet = Object.Instantiate( prefab ) as GameObject;
		bullet.tag = "ShotBullet";
		bullet.transform.position = shotPos.transform.position;
		// Aims along the forward direction of the shot point's parent, not the shot point itself.
		bullet.transform.forward = shotPos.transform.parent.forward;
		Object.Destroy( bullet, BULLET_LIFE );
	}

	private void UpdateReloadDisp()
	{
		// The reload indicator shows only during a full reload and only while display is allowed.
		UIBulletMng.SetReloadingDisp( m_IsDispReload && m_IsReload );
	}
}
