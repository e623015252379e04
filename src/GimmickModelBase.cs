/*
 * Base for gimmick-driven models. InitBase must run before use: it stores the camera and emitter,
 * finds the child Animation and the optional child "Shadow", and sets m_Init. Subclasses then move
 * with MoveCalc at m_MoveSpeed units per second, and can pin the shadow to the ground height with
 * Shadow.Exec.
 */
using UnityEngine;

/// <summary>
/// ギミックで動くモデル (脱獄の犬など) の基底。アニメーション・影・移動を持つ。
/// </summary>
public class GimmickModelBase : MonoBehaviour
{
	/// <summary>足元の影 (子の "Shadow") を地面の高さに置く</summary>
	public class Shadow
	{
		private const float OFFSET_Y = 0.02f;		// 地面とのちらつき防止
		private Transform m_Shadow;

		public Shadow( Transform shadow )
		{
			m_Shadow = shadow;
		}

		public void Exec( float groundY )
		{
			Vector3 pos = m_Shadow.position;
			// Only the height changes, so the shadow keeps following the model in x and z; e.g. a
			// groundY of 1.5 puts it at 1.52.
			pos.y = groundY + OFFSET_Y;
			m_Shadow.position = pos;
		}
	}

	protected bool m_Init = false;
	protected Animation m_Anim = null;
	protected Camera m_MainCamera = null;
	protected HEnemyEmitter m_EnemyEmitter = null;
	protected Shadow m_Shadow = null;
	protected float m_MoveSpeed = 0f;
	protected float m_Time = 0f;

	protected void InitBase( Camera mainCamera, HEnemyEmitter enemyEmitter )
	{
		m_MainCamera = mainCamera;
		m_EnemyEmitter = enemyEmitter;
		m_Anim = GetComponentInChildren<Animation>();
		Transform shadow = transform.Find( "Shadow" );
		if( shadow != null ) m_Shadow = new Shadow( shadow );
		m_Init = true;
	}

	/// <summary>dir の方向へ m_MoveSpeed で進む。isGround なら高さは変えない (地面合わせは別)</summary>
	protected void MoveCalc( Vector3 dir, bool isGround )
	{
		if( isGround ) {
			// Flattening before Normalize keeps the ground speed the same whether dir points up or
			// down.
			dir.y = 0f;
			dir.Normalize();
		}
		transform.position += dir * ( m_MoveSpeed * Time.deltaTime );
	}
}
