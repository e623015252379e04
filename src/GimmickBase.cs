/*
 * Base of the shootable gimmicks: a hit marks the gimmick as used, and a touch on its collider
 * aims the hunt scene's target there and presses or releases the shoot button, as a touch on an
 * enemy does.
 */
using UnityEngine;

/// <summary>
/// 撃てるギミック (樽・犬小屋・グレネード・ギミックアイコン) の基底。
/// </summary>
public class GimmickBase : MonoBehaviour
{
	protected bool m_Init = false;
	protected bool m_InValid = false;		// 一度当たったら無効

	/// <summary>当てた時にカメラを揺らしてリロードするか</summary>
	public bool IsShake { get; set; }

	public virtual void HitCalc()
	{
		m_InValid = true;
	}

	/// <summary>ギミックへのタッチ (UICamera が当たったコライダーに送る): 敵と同じく、そこを狙って撃つ</summary>
	private void OnPress( bool isDown )
	{
		SceneHunt scene = SceneHunt.SharedInstance;
		if( scene == null || !scene.UIManager.BulletMng.Button.IsShoot ) return;
		if( isDown ) scene.Target.Aim( GetComponent<Collider>() );
		scene.SendMessage( isDown ? "BtnShootMouseOver" : "BtnShootMouseOut" );
	}
}
