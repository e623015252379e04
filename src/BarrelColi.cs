/*
 * Forwards trigger events from the barrel's collider child to the owning Barrel's HitCalc. Init
 * must link the Barrel first, otherwise every hit is dropped.
 */
using UnityEngine;

//===========================================
// 樽オブジェクト処理
//===========================================
public class BarrelColi : GimmickBase
{
	private Barrel		m_Barrel;
	
	#region PublicMethod
	public void Init(Barrel barrel)
	{
		m_Barrel = barrel;
		// IsShake is enabled for barrels, while Grenade turns it off.
		IsShake = true;
	}

	public override void HitCalc()
	{
		//　弾に当たったら爆発する
		if (m_Barrel != null) {
			m_Barrel.HitCalc();
		}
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
    #region UnityMonoBehaviour Callbacks
	private void OnTriggerEnter(Collider other)
	{
		// Colliders tagged "ShotBullet" are skipped. Any other collider entering, staying in or
		// leaving the trigger sets the barrel off.
		if (other.tag.Equals ("ShotBullet")) {
			return;
		}
		HitCalc();
	}
	
	private void OnTriggerStay(Collider other)
	{
		if (other.tag.Equals ("ShotBullet")) {
			return;
		}
		HitCalc();
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals ("ShotBullet")) {
			return;
		}
		HitCalc();
	}
	#endregion
}
