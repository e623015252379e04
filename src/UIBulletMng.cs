/*
 * Owns the ShootButton and BulletDisp helpers, built in Init from serialized references, and
 * drives the reloading blink each frame through Exec. SetLock freezes both the blink and the
 * bullet count, so counts sent while locked are lost, not queued. Init must run before
 * SetDispBullet or SetBulletNum, which use the helpers.
 */
using UnityEngine;

/// <summary>
/// 弾まわりのHUD: 残弾、リロード表示、ライフル、射撃ボタン、照準のスティック。
/// </summary>
public class UIBulletMng : MonoBehaviour
{
	/// <summary>射撃ボタン</summary>
	public class ShootButton
	{
		private static readonly Color DISABLE_COLOR = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
		private GameObject m_Root;
		private UIButton m_Button;
		private UISprite m_Sprite;
		private bool m_IsLock = false;
		private bool m_IsShoot = false;

		public ShootButton( GameObject root )
		{
			m_Root = root;
			m_Button = root.GetComponentInChildren<UIButton>( true );
			m_Sprite = root.GetComponentInChildren<UISprite>( true );
		}

		/// <summary>撃てる (押せる) 状態か</summary>
		public bool IsShoot { get { return m_IsShoot && !m_IsLock && m_Root.activeInHierarchy; } }

		public void SetDispShootBtn( bool disp )
		{
			m_Root.SetActive( disp );
		}

		/// <summary>ロック中 (攻撃された時) は撃てない</summary>
		public void SetLockShoot( bool isLock )
		{
			m_IsLock = isLock;
			// A lock change always recolors, so a locked button greys out even if SetShootBullet
			// was last called with isColor false.
			Apply( true );
		}

		/// <summary>isColor: 押せない時に暗くする</summary>
		public void SetShootBullet( bool on, bool isColor )
		{
			m_IsShoot = on;
			Apply( isColor );
		}

		private void Apply( bool isColor )
		{
			bool on = m_IsShoot && !m_IsLock;
			if( m_Button != null ) m_Button.isEnabled = on;
			// With isColor false the sprite keeps its earlier color, so the color can disagree
			// with isEnabled until a colored Apply runs.
			if( isColor && m_Sprite != null ) m_Sprite.color = on ? Color.white : DISABLE_COLOR;
		}
	}

	/// <summary>残弾表示 (弾1発に1スプライト)</summary>
	public class BulletDisp
	{
		private UISprite[] m_Bullets;
		private bool m_Disp = true;
		private int m_Num = 0;

		public BulletDisp( UISprite[] bullets )
		{
			m_Bullets = bullets;
		}

		public void SetDispBullet( bool disp )
		{
			m_Disp = disp;
			// Reapplies the stored count, so hiding and showing again restores the same number of
			// bullets.
			SetNum( m_Num );
		}

		public void SetNum( int num )
		{
			m_Num = num;
			for( int i = 0; i < m_Bullets.Length; i++ ) {
				// Sprite i shows when i < num: num 3 of 6 shows indexes 0 to 2, a num above the
				// array length shows all, and null slots are skipped.
				if( m_Bullets[i] != null ) m_Bullets[i].enabled = m_Disp && i < num;
			}
		}
	}

	[SerializeField] private GameObject m_ShootButton = null;
	[SerializeField] private UISprite[] m_Bullets = new UISprite[0];
	[SerializeField] private GameObject m_Rifle = null;
	[SerializeField] private GameObject m_Reloading = null;
	[SerializeField] private UISprite m_MainScoop = null;

	private const float RELOAD_BLINK_SPEED = 2.0f;
	private bool m_IsLock = false;
	private float m_BlinkTime = 0f;

	public ShootButton Button { get; private set; }
	public BulletDisp Bullet { get; private set; }
	public UISprite MainScoop { get { return m_MainScoop; } }

	public void Init()
	{
		Button = new ShootButton( m_ShootButton );
		Bullet = new BulletDisp( m_Bullets );
		SetReloadingDisp( false );
	}

	/// <summary>リロード中の表示を点滅させる (ロック中は止める)</summary>
	public void Exec()
	{
		// The blink advances only while the reloading object itself is active, not merely its
		// parents.
		if( m_IsLock || m_Reloading == null || !m_Reloading.activeSelf ) return;
		m_BlinkTime += AppMng.DeltaTime;
		foreach( UIWidget widget in m_Reloading.GetComponentsInChildren<UIWidget>() ) {
			// PingPong over 1 at speed 2 moves alpha from 0 to 1 in 0.5 s and back, one blink per
			// second; m_BlinkTime is never reset, so a new reload starts mid-cycle.
			widget.alpha = Mathf.PingPong( m_BlinkTime * RELOAD_BLINK_SPEED, 1f );
		}
	}

	public void SetLock( bool isLock )
	{
		m_IsLock = isLock;
	}

	public void SetDispBullet( bool disp )
	{
		Bullet.SetDispBullet( disp );
		SetDispRifle( disp );
	}

	public void SetDispRifle( bool disp )
	{
		if( m_Rifle != null ) m_Rifle.SetActive( disp );
	}

	public void SetReloadingDisp( bool disp )
	{
		if( m_Reloading != null ) m_Reloading.SetActive( disp );
	}

	/// <summary>残弾 (BulletMng から)</summary>
	public void SetBulletNum( int num )
	{
		// While locked the new count is dropped, not stored, and the display changes only on the
		// next unlocked call.
		if( !m_IsLock ) Bullet.SetNum( num );
	}
}
