/*
 * A thrown grenade. UIGimmickMetroEx calls Init once: it caches child parts, projects the camera's
 * forward and right onto the ground plane, sets the blast box size, tilts the body and throws it,
 * then starts a coroutine. After a fixed delay, the coroutine tests every enemy against a box
 * centred on the grenade and aligned with the camera, and damages those inside. It then shows the
 * explosion, resumes the hunt timer only if nothing was hit, unlocks scrolling, and destroys the
 * grenade 1.5 s later. HitCalc explodes immediately without the timer handling.
 */
using UnityEngine;
using System;
using System.Collections;

public class Grenade : GimmickBase
{
	private const int HIT_DAMAGE_MAX = 500;
	private const float THROW_FOWARD_RATIO = 0.3f;	// 手前に投げる比率
	private const float THROW_EXP_POWER = 3.3f;		// 爆発地点を出す力
	private const float THROW_EXP_TIME = 0.85f;		// 爆発までの時間

	private UIGimmickMetroEx	m_Gimmick;
	private GameObject		    m_ExplosionEffect;
	private Camera			    m_MainCamera;
	private MeshRenderer[]	    m_MeshRendrer;
	private Rigidbody			m_RigidBody;

	/// <summary>
	/// Half-sizes of the blast box: X runs across the camera view, Z along it, and Y is the
	/// vertical tolerance.
	/// </summary>
	float m_ExplodeRangeX = 5.0f;
	float m_ExplodeRangeY = 5.0f;
	float m_ExplodeRangeZ = 15.0f;

    private Vector3 m_CameraForward = new Vector3();
    private Vector3 m_CameraRight = new Vector3();

    #region PublicMethod
    public void Init(UIGimmickMetroEx gimmick, Camera mainCamera, int expRange_1, int expRange_2)
	{
		if (m_Init) {
			return;
		}
		m_RigidBody = transform.GetComponentInChildren<Rigidbody>();
		m_MeshRendrer = transform.GetComponentsInChildren<MeshRenderer>();
		m_ExplosionEffect = transform.FindChild("Granade").gameObject;
		m_ExplosionEffect.SetActive(false);
		m_Gimmick = gimmick;
		m_MainCamera = mainCamera;
		Vector3 camForward = mainCamera.transform.forward;
		Vector3 camRight = mainCamera.transform.right;
		// Zeroing y before normalising keeps the box axes horizontal even when the camera pitches
		// up or down.
		camForward.y = 0.0f;
		camRight.y = 0.0f;
		m_CameraForward = camForward.normalized;
		m_CameraRight = camRight.normalized;
       // expRange_2 sets both the sideways and the vertical half-size, and expRange_1 sets the
       // depth. For example, (15, 5) gives a box 10 wide, 30 deep and ±5 high.
       m_ExplodeRangeX = expRange_2;
       m_ExplodeRangeY = expRange_2;
       m_ExplodeRangeZ = expRange_1;
		
		//　グレネードの傾きをセットする
		Vector3 angle = gameObject.transform.localEulerAngles;
		angle.z = 40.0f;
		gameObject.transform.localEulerAngles = angle;
			
		PlayThrow();
		// The coroutine is started by name, so renaming WaitForExplotion breaks the explosion.
		StartCoroutine("WaitForExplotion");
		IsShake = false;
		m_Init = true;
	}

	public override void HitCalc()
	{
		if (null == m_ExplosionEffect) {
			return;
		}
		ExpEffect();

		HEnemyBase[] enemyArray = FindObjectsOfType<HEnemyBase>();
		if (null != enemyArray) {
			foreach (HEnemyBase enemyBase in enemyArray) {
				ExpCalc(enemyBase);
			}
		}
		Destroy(gameObject);
	}
	#endregion
	
	#region UnityMonoBehaviour methods
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	#endregion
	#region PrivateMethod

	/// <summary>
	/// 2D cross product on the XZ plane. Its sign tells which side of an edge a point lies on.
	/// </summary>
	float Cross(float aX, float aY, float bX, float bY)
	{
		return aX * bY - bX * aY;
	}

	// 一点の当たり判定を取る
	bool IsHitInPoint(string debugSilluete, Vector3 enemyPos)
    {
		// The corners run around the rectangle in order: front-right, front-left, back-left,
		// back-right. That consistent winding is what makes the all-negative test below mean
		// "inside".
		Vector3 pos_1 = gameObject.transform.position + (m_CameraForward * m_ExplodeRangeZ) + (m_CameraRight * m_ExplodeRangeX);
        Vector3 pos_2 = gameObject.transform.position + (m_CameraForward * m_ExplodeRangeZ) + (-m_CameraRight * m_ExplodeRangeX);
        Vector3 pos_3 = gameObject.transform.position + (-m_CameraForward * m_ExplodeRangeZ) + (-m_CameraRight * m_ExplodeRangeX);
        Vector3 pos_4 = gameObject.transform.position + (-m_CameraForward * m_ExplodeRangeZ) + (m_CameraRight * m_ExplodeRangeX);

		Vector3 line_1 = pos_1 - pos_2;
		Vector3 line_2 = pos_2 - pos_3;
		Vector3 line_3 = pos_3 - pos_4;
		Vector3 line_4 = pos_4 - pos_1;

		Vector3 vec_1 = enemyPos - pos_1;
		Vector3 vec_2 = enemyPos - pos_2;
		Vector3 vec_3 = enemyPos - pos_3;
		Vector3 vec_4 = enemyPos - pos_4;

		float cross_1 = Cross(line_1.x, line_1.z, vec_1.x, vec_1.z);
		float cross_2 = Cross(line_2.x, line_2.z, vec_2.x, vec_2.z);
		float cross_3 = Cross(line_3.x, line_3.z, vec_3.x, vec_3.z);
		float cross_4 = Cross(line_4.x, line_4.z, vec_4.x, vec_4.z);

		// A point counts as inside when it is within the vertical tolerance and lies on the
		// negative side of all four edges, with each edge measured from its own start corner.
		bool isHit = Mathf.Abs(enemyPos.y - gameObject.transform.position.y) <= m_ExplodeRangeY;	
		isHit &= (cross_1 < 0 &&
				  cross_2 < 0 &&
				  cross_3 < 0 &&
				  cross_4 < 0);

		return isHit;
	}

	// グレネードのスローを行う
	void PlayThrow()
	{
		if (m_RigidBody) {
			// 画面奥に投げる
			m_RigidBody.AddForce((m_CameraForward / THROW_FOWARD_RATIO + Vector3.up) * THROW_EXP_POWER, ForceMode.VelocityChange);
			m_RigidBody.AddTorque((m_CameraForward / THROW_FOWARD_RATIO + Vector3.up) * THROW_EXP_POWER);
		}
	}

	// 爆発エフェクトを表示する
	void ExpEffect()
	{
		// 爆発
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2038, false, false);
		m_Gimmick.FlashEffect();
		foreach (MeshRenderer meshRendrer in m_MeshRendrer) {
			meshRendrer.enabled = false;
		}
		// Halting the body keeps the effect in place, and hiding the meshes leaves only the effect
		// visible.
		m_RigidBody.velocity = Vector3.zero;
		m_RigidBody.angularVelocity = Vector3.zero;
		// カメラに正面を向けて行う
		Vector3 forward = m_MainCamera.transform.position - gameObject.transform.position;
		forward.Normalize ();
		// Turns the object toward the camera so the effect faces the viewer.
		gameObject.transform.forward = forward;
		m_ExplosionEffect.SetActive(true);
	}

	// 爆発計算を行う
	bool ExpCalc(HEnemyBase enemyBase)
	{
		Vector3 enemyPos = enemyBase.GaugePosObj.transform.position;
		enemyPos -= transform.position;
		
		// 判定を行う
		if (IsHitInPoint(enemyBase.Silhouette.ToString(), enemyBase.transform.position)) {
			enemyBase.ExpCalc(HIT_DAMAGE_MAX, this.transform.position, HuntDefine.EResType.eBomGun);
			return true;
		}
		return false;
	}
	#endregion

	#region CoroutineMethod
	private IEnumerator WaitForExplotion()
	{
		// しばらく待つ
		yield return new WaitForSeconds (THROW_EXP_TIME);
		// 爆発判定をする
		bool isExpHit = false;
		HEnemyBase[] eneAry = FindObjectsOfType<HEnemyBase>();
		if (null != eneAry) {
			foreach (HEnemyBase eneBase in eneAry) {
				// Using |= keeps the loop going after a hit, so every enemy inside the box takes
				// damage.
				isExpHit |= ExpCalc(eneBase);
			}
		}
		// 爆発
		ExpEffect();
		// 失敗した場合はタイマー再開する
		if (!isExpHit) {
			// Only a miss resumes the timer that CreateGrenade stopped. After a hit, this code
			// leaves it stopped.
			m_Gimmick.ResumeTimer();
		}
		m_Gimmick.ScrollUnLock();
		// Waiting 1.5 s keeps the object, and therefore IsAliveModel, alive while the effect
		// plays. The button's coroutine waits on that.
		yield return new WaitForSeconds (1.5f);
		Destroy (gameObject);

		yield return 0;
	}
	#endregion
}
