/*
 * Knocks a thrown object away from the point where it was hit and destroys it after LIFE_TIME;
 * m_IsHit makes only the first HitCalc count.
 */
using UnityEngine;

/// <summary>
/// 投げ込まれる物 (おまけ)。撃つと弾き飛ばされて消える。
/// </summary>
public class ThrowBase : MonoBehaviour
{
	public enum EType
	{
		eThrow,		// 投げ物
		eBall,		// ボール (スタジアム)
	}

	private const float BLOW_POWER = 10.0f;
	private const float LIFE_TIME = 1.0f;

	[SerializeField] private EType m_Type = EType.eThrow;
	private bool m_IsHit = false;

	public EType Type { get { return m_Type; } }

	public void HitCalc( Vector3 hitPos )
	{
		if( m_IsHit ) return;
		m_IsHit = true;
		SceneHunt.SharedInstance.HitUI( true );
		Rigidbody body = GetComponentInChildren<Rigidbody>();
		if( body != null ) {
			// Adding Vector3.up to the unit direction lifts the blow: a hit from straight beside
			// gives (1,1,0), and times BLOW_POWER that is a velocity change of about 14.1 at 45
			// degrees upward.
			Vector3 dir = ( transform.position - hitPos ).normalized + Vector3.up;
			body.AddForce( dir * BLOW_POWER, ForceMode.VelocityChange );
		}
		Destroy( gameObject, LIFE_TIME );
	}
}
