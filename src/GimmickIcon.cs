/*
 * Spawns a flame icon at pos, with its height replaced by posY. Shooting it before LIFE_TIME runs
 * out calls the scene's GetGimmick once and removes the icon; otherwise Update destroys it after
 * that time.
 */
using UnityEngine;

/// <summary>
/// 敵を倒した場所に出るギミック(フレイム)アイコン。撃つとギミック取得、時間が経つと消える。
/// </summary>
public class GimmickIcon : GimmickBase
{
	private const float LIFE_TIME = 5.0f;
	private const string PREFAB = "Hunt/Gimmick/Flame/GimmickIcon";

	private SceneHunt m_Scene;
	private float m_Time;

	public static GimmickIcon Create( SceneHunt scene, Vector3 pos, float posY )
	{
		GameObject prefab = MCSceneAssets.Load<GameObject>( PREFAB );
		if( prefab == null ) return null;
		GameObject obj = Instantiate( prefab ) as GameObject;
		obj.transform.position = new Vector3( pos.x, posY, pos.z );
		obj.tag = "GimmickColi";
		GimmickIcon icon = obj.AddComponent<GimmickIcon>();
		icon.m_Scene = scene;
		icon.IsShake = true;
		icon.m_Init = true;
		return icon;
	}

	public override void HitCalc()
	{
		// m_InValid stops a second hit in the same frame, because Destroy takes effect only at the
		// end of the frame.
		if( m_InValid ) return;
		m_InValid = true;
		m_Scene.GetGimmick();
		Destroy( gameObject );
	}

	private void Update()
	{
		if( !m_Init ) return;
		m_Time += Time.deltaTime;
		if( m_Time >= LIFE_TIME ) Destroy( gameObject );
	}
}
