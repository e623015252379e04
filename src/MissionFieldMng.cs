/*
 * Drives the mission's 3D corridor view. SetStartBlock picks the block ahead, StartAnim starts a
 * one-second walk timer, and the component's Update advances both the camera turn and the walk
 * timer every frame. The nested camera control lerps the yaw from its current angle toward -45,
 * +45 or 0 degrees by its timer's PastRate, so isWalk and the camera pose both depend on Update
 * running each frame.
 */
using UnityEngine;

/// <summary>
/// ミッションの3Dフィールド。目の前のブロック(通路・扉・分岐・階段)を置き、カメラの向きと前進を動かす。
/// </summary>
public class MissionFieldMng : MonoBehaviour
{
	private const float ANGLE = 45.0f;		// 扉・分岐を向く角度
	private const float WALK_TIME = 1.0f;	// 1ブロック進む時間

	/// <summary>カメラの向き。指定の時間で目標の角度へ回る。</summary>
	public class CameraControl
	{
		private Transform m_Trans;
		private float m_From;
		private float m_To;
		private Timer m_Timer = new Timer( 0.0f );

		public CameraControl( Transform trans )
		{
			m_Trans = trans;
		}

		public void SetAngleL( float time )	{ Turn( -ANGLE, time ); }
		public void SetAngleR( float time )	{ Turn( ANGLE, time ); }
		public void SetDefaultAngle()		{ Turn( 0.0f, 0.0f ); }

		public void Update()
		{
			m_Timer.Update();
			m_Trans.localEulerAngles = new Vector3( 0.0f, Mathf.Lerp( m_From, m_To, m_Timer.PastRate ), 0.0f );
		}

		private void Turn( float angle, float time )
		{
			// Unity reports yaw in the 0-360 range, so values above 180 are mapped to negative.
			// For example, 315 becomes -45, so a lerp to 0 turns 45 degrees instead of sweeping
			// through 315.
			m_From = m_Trans.localEulerAngles.y > 180.0f ? m_Trans.localEulerAngles.y - 360.0f : m_Trans.localEulerAngles.y;
			m_To = angle;
			m_Timer.Set( time );
			Update();
		}
	}

	[SerializeField] private Transform m_Camera;
	private Timer m_WalkTimer = new Timer( 0.0f );

	public CameraControl CameraCtrl { get; private set; }
	/// <summary>目の前のブロック</summary>
	public MissionFieldDefine.EFieldType StartBlock { get; private set; }
	public int PassageVariation { get; private set; }
	/// <summary>前進中か</summary>
	public bool isWalk { get { return !m_WalkTimer.End; } }

	void Awake()
	{
		CameraCtrl = new CameraControl( m_Camera );
	}

	void Update()
	{
		CameraCtrl.Update();
		m_WalkTimer.Update();
	}

	/// <summary>目の前のブロックを置く(階段・扉などはマスの種類から)</summary>
	public void SetStartBlock( MissionFieldDefine.EFieldType type, MissionFloorArea floor )
	{
		// A plain passage request is replaced by the floor's own block type when a floor is given.
		// Any other type is used as passed.
		StartBlock = ( type == MissionFieldDefine.EFieldType.ePassage && floor != null ) ? floor.GetFieldType() : type;
		PassageVariation = floor != null ? floor.PassageVariation : MissionFieldDefine.GetPassageVar();
	}

	/// <summary>1ブロック前進する</summary>
	public void StartAnim()
	{
		m_WalkTimer.Set( WALK_TIME );
	}
}
