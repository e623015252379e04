/*
 * Wraps a model's legacy Animation. Play cross-fades to the clip for an EAnim value, looping every
 * clip except attack. PlayDead cross-fades to a death clip that holds its last frame. Both do
 * nothing when the model has no Animation.
 */
using UnityEngine;

/// <summary>
/// 敵モデルのアニメーション切り替え。
/// </summary>
public class HEnemyAnim
{
	public enum EAnim
	{
		eIdle,
		eWalk,
		eRun,
		eAttack,
	}

	/// <summary>倒れ方</summary>
	public enum EDead
	{
		eLand,		// その場に倒れる
		eBlow,		// 吹き飛ぶ
	}

	/// <summary>
	/// The order must match EAnim, because Play indexes this array by the enum value.
	/// </summary>
	private static readonly string[] ANIM_NAME = { "idle", "walk", "run", "attack" };
	private static readonly string[] DEAD_NAME = { "dead", "dead_blow" };

	private Animation m_Anim;
	private float m_BlendTime;

	public HEnemyAnim( Animation anim, float blendTime )
	{
		m_Anim = anim;
		m_BlendTime = blendTime;
	}

	public void Play( EAnim anim, float speed )
	{
		if( m_Anim == null ) return;
		string name = ANIM_NAME[(int)anim];
		m_Anim[name].speed = speed;
		m_Anim[name].wrapMode = ( anim == EAnim.eAttack ) ? WrapMode.Once : WrapMode.Loop;
		m_Anim.CrossFade( name, m_BlendTime );
	}

	public void PlayDead( EDead dead )
	{
		if( m_Anim == null ) return;
		string name = DEAD_NAME[(int)dead];
		m_Anim[name].wrapMode = WrapMode.ClampForever;
		m_Anim.CrossFade( name, m_BlendTime );
	}
}
