/*
 * An exploding barrel. Init attaches a hit receiver to the barrel's collider child and reads the
 * blast radius from hunt info. It also loads the explosion effect prefab asynchronously and
 * reports through the callback whether the load succeeded. After that load, the first HitCalc
 * plays a sound, spawns the effect at the barrel, damages each enemy whose gauge point lies inside
 * the radius, and destroys the barrel.
 */
using UnityEngine;
using System;

//===========================================
// 樽オブジェクト処理
//===========================================
public class Barrel : MonoBehaviour 
{
	private GameObject			explosionEffect;
	private float				explode_range = 5.0f;
	private int					HIT_DAMAGE_MAX = 500;
	/// <summary>
	/// Set on the first accepted HitCalc, so further trigger callbacks that arrive before the
	/// deferred Destroy takes effect cannot explode the barrel twice.
	/// </summary>
	private bool				exploded = false;

	#region PublicMethod
	public void Init(Action<bool> didLoad)
	{
		//　被弾処理クラスをアタッチしておく
		BarrelColi barrelColi = transform.FindChild("Barrel/Barrel_Coli").gameObject.AddComponent< BarrelColi >();
		barrelColi.Init(this);

		// Overrides the 5.0 default with the value hunt info gives for gimmick parameter 0.
		explode_range =GameMng.Inst.HuntInfo.GetGimmickParam(0);

		string objName = HuntDefine.EStage.eNewYork.ToString() + HuntAssetDefine.METRO_OBJ_NAME[1];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, objName, (int idx, GameObject obj) =>
			{
				if (obj != null ) {
					//アセット
					explosionEffect = obj;
				}
				// The callback fires on success and on failure alike. A failed load leaves
				// explosionEffect null, so the barrel then ignores every hit.
				didLoad(obj != null);
			});
	}

	public void HitCalc()
	{
		// Until the effect prefab has loaded, hits do nothing and the barrel stays in the scene.
		if (explosionEffect == null || exploded) {
			return;
		}
		exploded = true;
		SoundMng.Inst.SE.Play(SoundDefine.SE.SND2006, false, false);
		// エフェクト生成
		ExpEffect();

		// Every enemy in the scene is tested against the radius. The radius alone decides who is
		// hit.
		HEnemyBase[] enemyBaseArray = FindObjectsOfType<HEnemyBase>();
		if (null != enemyBaseArray) {
		    foreach (HEnemyBase enemyBase in enemyBaseArray) {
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

	// 爆発エフェクトを再生する
	private void ExpEffect()
	{
		GameObject explosion = Instantiate(explosionEffect) as GameObject;
		explosion.AddComponent< BarrelExpEffect >();
		explosion.transform.position = gameObject.transform.position;
	}

	// 爆発計算を行う
	private void ExpCalc(HEnemyBase enemyBase)
	{
		// エネミーを取る
		Vector3 enemyPos = enemyBase.GaugePosObj.transform.position;
		// Distance runs from the barrel to the enemy's gauge point. With a range of 5, an enemy 3
		// units away is hit, and one exactly 5 away is not, because the test is strict.
		enemyPos -= transform.position;
		float dis = enemyPos.magnitude;

		// 判定を行う
		if (dis < explode_range) {
			// qst当たり判定
			GameMng.Inst.QuestMng.HuntQuestMng.Add_Gimmick((int)enemyBase.Silhouette);

			// 爆発中心からのダメージ減衰
			enemyBase.ExpCalc(HIT_DAMAGE_MAX, transform.position, HuntDefine.EResType.eGimmick);
		}
	}
	#endregion
}
