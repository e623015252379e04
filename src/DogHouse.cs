/*
 * Loads and places a dog-house gimmick for a hunt stage, then plays its one-time release sequence
 * when it is hit. Create loads the stage's prefab, instantiates it, attaches this component and
 * runs Init before handing the object to the caller. Init reads the stage's extension-effect entry
 * for the card, keeps either the normal or the special dog children, places the house on a ring
 * around the world origin and turns it toward the camera. HitCalc works only once: it disables the
 * collider and starts ExecAnim, which plays the cage clips, slides the dog child for DOG_TIME
 * seconds and then destroys the whole object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 犬小屋を管理するクラス.
/// </summary>
public class DogHouse : GimmickBase
{
	/// <summary>犬小屋用の半径.</summary>
	private const float						DOG_HOUSE_RADIUS							= 20f;

	/// <summary>犬用の時間.</summary>
	private const float						DOG_TIME									= 1.0f;

	/// <summary>UI演出管理.</summary>
	private UIGimmickPrison					m_UIGimmick									= null;
	/// <summary>カード情報.</summary>
	private HuntCardInfo					m_CardInfo									= null;
	/// <summary>特殊効果のリスト.</summary>
	private ZALDENEX.Net.Tm_hunt_extension_effect_list	m_EffectList						= null;
	/// <summary>犬モデルのゲームオブジェクト.</summary>
	private GameObject						m_DogModelObj								= null;
	/// <summary>犬エフェクトのゲームオブジェクト.</summary>
	private GameObject						m_DogEffectObj								= null;
	/// <summary>特殊のエフェクトの時にのみ表示する、犬元からつうるエフェクトのゲームオブジェクト.</summary>
	private GameObject						m_DeadDogEffectObj							= null;
	/// <summary>移動オブジェクトのゲームオブジェクト.</summary>
	private GameObject						m_MoveObj									= null;
	/// <summary>犬小屋アニメーション用コンポーネント.</summary>
	private Animation						m_Anim										= null;
	/// <summary>犬小屋アニメーションのアニメステップ.</summary>
	private float							m_Time										= 0f;
	/// <summary>コライダー.</summary>
	private Collider m_Collier								= null;

	/// <summary>作成したオブジェクトへ向けて、EndActionなしだとAssertが発生するObjectLoadTaskでの代用品.</summary>
	/// <param name="stage">ステージ.</param>
	/// <param name="info">カード情報.</param>
	/// <param name="uiGimmick">UI演出.</param>
	/// <param name="didEnd">終了時データを渡す.</param>
	public static void Create( HuntDefine.EStage stage, HuntCardInfo info, UIGimmickPrison uiGimmick, System.Action<GameObject> didEnd )
	{
		// The prefab name is the stage enum's name followed by the suffix PRISON_OBJ_NAME[2].
		var objName								= stage.ToString() + HuntAssetDefine.PRISON_OBJ_NAME[2];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, objName, delegate( int idx, GameObject modelObj ){
			// When the load yields no model, nothing is created and didEnd is never invoked, so
			// callers cannot count on getting a callback.
			if( modelObj != null ){
				var obj							= GameObject.Instantiate( modelObj ) as GameObject;
				var comp						= obj.AddComponent<DogHouse>();
				// Init runs before didEnd so the caller receives an object that is already set up;
				// Init destroys the object itself when info or uiGimmick is null.
				comp.Init( info, uiGimmick );
				didEnd( obj );
			}
		} );
	}
	/// <summary>犬小屋を削除する.</summary>
	public void	Dispose()
	{
		Destroy( gameObject );
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update()
	{

	}

	public override void HitCalc()
	{
		// m_InValid makes hit handling one-shot: a second hit returns here before any sound, UI
		// effect or coroutine starts again.
		if( m_InValid == true ){
			return;
		}
		// Clearing the tag and disabling the collider keep the house from being picked as a target
		// again while the release sequence plays.
		gameObject.tag="Untagged";
		// Collier取得.
		if( m_Collier ){
			m_Collier.enabled=false;
		}
		// 犬小屋を離す.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND2030, false, false );
		// The UI effect uses effect_id and value0 from the entry loaded in Init, so Init must have
		// completed before any hit.
		m_UIGimmick.PlayGetDogEffect( m_EffectList.effect_id, m_EffectList.value0 );
		// The coroutine is started by name, so the method must keep the name ExecAnim.
		StartCoroutine( "ExecAnim" );
		m_InValid				= true;
	}
	
	/// <summary>初期化.</summary>
	/// <param name="info">カード情報.</param>
	/// <param name="uiGimmick">UI演出.</param>
	private void Init( HuntCardInfo info, UIGimmickPrison uiGimmick )
	{
		if( m_Init == true ){
			return;
		}
		// Missing card info or a missing UI destroys the house and leaves m_Init false.
		if( info == null || uiGimmick == null ){
			Dispose();
			return;
		}
		m_CardInfo								= info;
		m_UIGimmick								= uiGimmick;

		// Collier取得.
		m_Collier=gameObject.GetComponentInChildren<Collider>();
		var stageID								= GameMng.Inst.HuntInfo.GetHuntStageInfo().HuntID;
		// The effect entry is looked up by the current hunt stage ID and the card's
		// ExtendLotIndex; its effect_id picks the dog variant here and in ExecAnim.
		m_EffectList							= ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionEffectList( stageID, m_CardInfo.ExtendLotIndex );
		// コンポーネント類を代入する.
		m_Anim									= gameObject.GetComponent<Animation>();
		m_Anim.Stop();
		m_DeadDogEffectObj						= transform.FindChild( "Z_Dog_eff" ).gameObject;
		m_DeadDogEffectObj.SetActive( false );
		// スペシャルかどうかの判定を入れる.
		m_MoveObj								= transform.FindChild( "Dog" ).gameObject;
		// effect_id 0 keeps the normal dog and hides the special pair; any other value keeps the
		// special dog and hides the normal pair.
		if( m_EffectList.effect_id == 0 ){
			m_DogModelObj						= m_MoveObj.transform.FindChild( "DogNomal_model" ).gameObject;
			m_DogEffectObj						= m_MoveObj.transform.FindChild( "DogNomal_shine" ).gameObject;
			// ダメージ種類が違うのを非表示にする.
			m_MoveObj.transform.FindChild( "DogSpecial_model" ).gameObject.SetActive( false );
			m_MoveObj.transform.FindChild( "DogSpecial_shine" ).gameObject.SetActive( false );
		}
		else{
			m_DogModelObj						= m_MoveObj.transform.FindChild( "DogSpecial_model" ).gameObject;
			m_DogEffectObj						= m_MoveObj.transform.FindChild( "DogSpecial_shine" ).gameObject;
			// ダメージ種類が違うのを非表示にする.
			m_MoveObj.transform.FindChild( "DogNomal_model" ).gameObject.SetActive( false );
			m_MoveObj.transform.FindChild( "DogNomal_shine" ).gameObject.SetActive( false );
		}
		m_DogEffectObj.SetActive( false );	// 演出が終了するまでは消すまで消す.
		// 座標を指定する.
		SetPosition();
		// SetPosition must run first, because the facing is computed from the new position: it is
		// the vector to the camera with its height removed, so the house turns only around the
		// vertical axis.
		var pos									= Camera.main.transform.position - gameObject.transform.position;
		pos.y									= 0f;
		pos.Normalize();
		gameObject.transform.forward			= pos;


		m_Init					= true;
	}
	/// <summary>座標を設定する.</summary>
	private void	SetPosition()
	{
		// 犬小屋は、半径が20として設定して、センターからななめ15度にキラキラを設定する.
		var dirMove								= Camera.main.transform.forward * DOG_HOUSE_RADIUS;
		// Only the horizontal components are used, so the camera's pitch changes only the angle
		// and the radius stays DOG_HOUSE_RADIUS.
		var dirX								= dirMove.x;
		var dirZ								= dirMove.z;
		// Example: a camera looking along +Z gives dirMove (0,0,20) and Atan2 returns π/2. deg
		// then becomes 90+15=105, and the house lands at about (-5.18, y, 19.32), 20 units from
		// the world origin rather than from the camera.
		var tanRad								= Mathf.Atan2( dirZ, dirX );
		// Atan2 returns a value in -π..π; adding 2π maps it to 0..2π before the conversion to
		// degrees.
		if( tanRad < 0f ){
			tanRad								+= 2f * Mathf.PI;
		}
		var deg									= ( tanRad * 360f / Mathf.PI / 2f ) + 15f;	// キラキラを15度ずらす.
		var posX								= DOG_HOUSE_RADIUS * Mathf.Cos( Mathf.PI * deg / 180f );
		var posZ								= DOG_HOUSE_RADIUS * Mathf.Sin( Mathf.PI * deg / 180f );
		transform.position						= new Vector3( posX, -999.9f, posZ );
	}
	/// <summary>犬小屋を被せるアニメーションを実行する.</summary>
	private IEnumerator	ExecAnim()
	{
		// The extra effect object is shown only for effect_id 1; other non-zero ids use the
		// special model without it.
		if( m_EffectList.effect_id == 1 ){
			m_DeadDogEffectObj.SetActive( true );
		}
		if( m_Anim != null ){
			m_Anim.Play( "DogCage01" );
		}
		// Waits until 0.8 s before DogCage01 ends; for a 2.0 s clip that is 1.2 s, after which the
		// run clip takes over.
		yield return new WaitForSeconds( m_Anim.GetClip( "DogCage01" ).length - 0.8f );	// 指定しない実行すると、始めの0.8fの間の演出が走らないので、指定した後で演出を動かす（マジックナンバー）.
		if( m_Anim != null ){
			m_Anim.Play( "DogCage01_run01" );
		}
		// Example: with the house 20 units from the camera the speed is 20/2/1 = 10 units per
		// second, so over DOG_TIME the dog child covers about 10 units, half the distance.
		var moveSpeed							= Vector3.Distance( gameObject.transform.position, Camera.main.transform.position ) / 2f / DOG_TIME;	// 犬が往復して戻ってくるので、計算速度を2で割る
		// The walk direction is fixed once from the dog model's forward with its height removed,
		// so the dog moves flat even if the model is tilted.
		var walkForward							= m_DogModelObj.transform.forward;
		walkForward.y							= 0f;
		walkForward.Normalize();
		m_DogEffectObj.SetActive( true );
		m_Time									= 0f;
		// Time is added per frame, so the last step can carry the dog slightly past DOG_TIME worth
		// of travel.
		while( m_Time <= DOG_TIME ){
			m_Time								+= Time.deltaTime;
			m_MoveObj.transform.position		+= walkForward * ( moveSpeed * Time.deltaTime );	// カメラにむけて近づいてくる.
			yield return null;
		}
		// 消す.
		m_DogModelObj.SetActive( false );
		m_MoveObj.SetActive( false );			// まだ残っているかもしれないので、徐々に遅くなるのかどうかはわからないが一応消しておく.
		// Destroying the object also ends this coroutine, since Unity stops coroutines when their
		// MonoBehaviour is destroyed.
		Dispose();
		yield return 0;
	}
}
