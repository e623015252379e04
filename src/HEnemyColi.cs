/*
 * Sits on each enemy collider and forwards shots to its HEnemyBase, with the critical flag chosen
 * at Init. When shooting is possible, touching the collider aims at it and simulates pressing and
 * releasing the shoot button.
 */
using UnityEngine;

/// <summary>
/// 敵の当たり判定 (コライダーに付ける)。弱点 (Head) に当たるとクリティカル。
/// </summary>
public class HEnemyColi : MonoBehaviour
{
	private HEnemyBase m_Enemy;
	private bool m_IsCritical;

	public void Init( HEnemyBase enemy, bool isCritical )
	{
		m_Enemy = enemy;
		m_IsCritical = isCritical;
	}

	/// <summary>
	/// 敵へのタッチ (UICamera が当たったコライダーに送る): 射撃ボタンを押して離したのと同じく、そこを狙って撃つ
	/// </summary>
	private void OnPress( bool isDown )
	{
		SceneHunt scene = SceneHunt.SharedInstance;
		if( scene == null || !scene.UIManager.BulletMng.Button.IsShoot ) return;
		if( isDown ) scene.Target.Aim( GetComponent<Collider>() );
		scene.SendMessage( isDown ? "BtnShootMouseOver" : "BtnShootMouseOut" );
	}

	public void HitCalc( Collider coli, Vector3 hitPos )
	{
		if( m_Enemy == null || coli == null || !coli.enabled ) return;
		m_Enemy.HitCalc( m_IsCritical, hitPos );
	}
}
