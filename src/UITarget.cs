/*
 * Finds the reticle point and its parent camera at Init. While shown, it casts a ray each frame
 * from the camera through that point and classifies the hit as enemy, gimmick or throwable,
 * tinting the reticle red on any of them. Aim casts once toward a touched collider. Hiding clears
 * the classification.
 */
using UnityEngine;

/// <summary>
/// 照準。カメラからレティクル (BulletShotPos) の方向に Ray を飛ばし、何に当たっているかを持つ。
/// </summary>
public class UITarget : MonoBehaviour
{
	private const float RAY_DIST = 1000.0f;
	private static readonly Color TARGET_COLOR = Color.red;

	[SerializeField] private UISprite m_Sprite = null;		// レティクル
	private Transform m_MainCamera;
	private Transform m_BulletShotPos;
	private Color m_DefaultColor = Color.white;
	private bool m_Disp = false;
	private RaycastHit m_HitInfo;

	public HuntDefine.EHitColi HitColi { get; private set; }
	public RaycastHit HitInfo { get { return m_HitInfo; } }
	public bool IsTarget { get { return HitColi != HuntDefine.EHitColi.eNone; } }

	public void Init()
	{
		// レティクルの点 (BulletShotPos) はメインカメラの子
		GameObject shotPos = GameObject.Find( "BulletShotPos" );
		m_BulletShotPos = ( shotPos != null ) ? shotPos.transform : null;
		// The camera is taken as the reticle point's parent; without the point neither is set, and
		// Update and Aim then do nothing.
		m_MainCamera = ( shotPos != null ) ? shotPos.transform.parent : null;
		if( m_Sprite != null ) m_DefaultColor = m_Sprite.color;
		SetDisp( false );
	}

	public void SetDisp( bool disp )
	{
		m_Disp = disp;
		if( m_Sprite != null ) m_Sprite.enabled = disp;
		if( !disp ) HitColi = HuntDefine.EHitColi.eNone;
	}

	/// <summary>タッチした当たり判定を狙う: カメラからその中心への Ray で当たる物</summary>
	public void Aim( Collider coli )
	{
		if( !m_Disp || m_MainCamera == null || coli == null ) return;
		BoxCollider box = coli as BoxCollider;
		// Box colliders are aimed at their world-space centre and other colliders at their
		// transform position.
		Vector3 point = ( box != null ) ? coli.transform.TransformPoint( box.center ) : coli.transform.position;
		Cast( new Ray( m_MainCamera.position, point - m_MainCamera.position ) );
	}

	private void Cast( Ray ray )
	{
		HitColi = HuntDefine.EHitColi.eNone;
		if( Physics.Raycast( ray, out m_HitInfo, RAY_DIST ) && m_HitInfo.collider != null ) {
			// GetComponents: what the hit object carries (a look-up that never adds one)
			if( m_HitInfo.collider.GetComponents<HEnemyColi>().Length > 0 ) {
				HitColi = HuntDefine.EHitColi.eEnemy;
			} else if( m_HitInfo.collider.GetComponents<GimmickBase>().Length > 0 ) {
				HitColi = HuntDefine.EHitColi.eGimmick;
			} else if( m_HitInfo.collider.GetComponents<ThrowBase>().Length > 0 ) {
				HitColi = HuntDefine.EHitColi.eThrow;
			}
		}
		if( m_Sprite != null ) m_Sprite.color = IsTarget ? TARGET_COLOR : m_DefaultColor;
	}

	private void Update()
	{
		if( !m_Disp || m_MainCamera == null || m_BulletShotPos == null ) return;
		Cast( new Ray( m_MainCamera.position, m_BulletShotPos.position - m_MainCamera.position ) );
	}
}
