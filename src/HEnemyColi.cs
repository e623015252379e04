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

	public void HitCalc( Collider coli, Vector3 hitPos )
	{
		if( m_Enemy == null || coli == null || !coli.enabled ) return;
		m_Enemy.HitCalc( m_IsCritical, hitPos );
	}
}
