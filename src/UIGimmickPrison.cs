/*
 * Create instantiates the prison UI, registers it as the UI manager's gimmick UI and starts
 * loading one dog model per effect type. A winning card spawns a single dog house. Shooting the
 * house sets the effect id and use count. CreateDog then sends that dog at the nearest targetable
 * enemy, blocks further dogs and spends one use. When the uses run out, the dog controls hide and
 * the shoot button and bullets return.
 */
using UnityEngine;

/// <summary>
/// 脱獄ギミック。くじに当たったカードを取ると犬小屋が出て、撃つと犬ボタンが使える。
/// 犬ボタンで出した犬が狙える敵に走って一撃で倒す。回数はカウンターで減る。
/// </summary>
public class UIGimmickPrison : MonoBehaviour
{
	private const string PREFAB = "Hunt/Gimmick/Prison/UI_Prison";

	[SerializeField] public float ANIM_TOP_SPEED = 1.5f;		// 直進の走りアニメ速度
	[SerializeField] public float ANIM_WALK_SPEED = 1.2f;		// 地上の走りアニメ速度
	[SerializeField] public float BASE_TOP_TIME = 1.0f;			// 直進で敵に着くまでの時間
	[SerializeField] public float BASE_WALK_TIME = 1.5f;		// 地上で敵に着くまでの時間
	[SerializeField] private UIPrisonGetDogEffect m_Effect = null;

	private UIMng m_UIMng;
	private HuntDefine.EStage m_Stage;
	/// <summary>
	/// Indexed by effect id; a slot stays null until its load finishes, and CreateDog refuses while
	/// the slot it needs is null.
	/// </summary>
	private GameObject[] m_DogModelBase = new GameObject[(int)HuntStageDefine.EPrisonEffect.eMax];
	private GameObject m_DogModel = null;
	private GameObject m_DogHouse = null;
	private int m_EffectID = 0;
	/// <summary>
	/// Set when a dog is spawned; only SetLockCreateDog clears it again.
	/// </summary>
	private bool m_LockCreateDog = false;

	public bool IsAliveDogModel { get { return m_DogModel != null; } }

	public static UIGimmickPrison Create( UIMng uimng )
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( PREFAB ) ) as GameObject;
		UIGimmickPrison com = obj.GetComponent<UIGimmickPrison>();
		com.Init( uimng );
		return com;
	}

	public void SetDisplay( bool disp )
	{
		gameObject.SetActive( disp );
	}

	/// <summary>犬が使える (残り回数があって犬が出ていない) 時だけボタンを切り替える</summary>
	public void SetEnableButton( bool on )
	{
		// Leaves the button unchanged while no counter exists, the uses are spent or a dog is
		// still out.
		if( m_Effect.Counter == null || m_Effect.Counter.IsEnd() || IsAliveDogModel ) return;
		m_Effect.Button.SetDogButton( on );
	}

	/// <summary>カード獲得: くじに当たっていれば犬小屋を出す (同時に1つ)</summary>
	public void OnCardGet( HuntCardInfo info )
	{
		if( info.ExtendLotIndex < 0 || m_DogHouse != null ) return;
		GameMng.Inst.QuestMng.HuntQuestMng.Add_LotIndex( info.Index );
		DogHouse.Create( m_Stage, info, this, obj => { m_DogHouse = obj; } );
	}

	/// <summary>犬小屋を撃った</summary>
	public void PlayGetDogEffect( int effectID, int count )
	{
		m_EffectID = effectID;
		m_Effect.PlayEffect( effectID, count );
	}

	public void SetLockCreateDog( bool isLock )
	{
		m_LockCreateDog = isLock;
	}

	/// <summary>一番近い狙える敵に犬を出す</summary>
	public void CreateDog()
	{
		// m_EffectID is the one set by the last dog-house shot, or 0 before any.
		GameObject dogBase = m_DogModelBase[m_EffectID];
		if( m_LockCreateDog || dogBase == null ) return;
		HEnemyBase target = null;
		float minDist = float.MaxValue;
		Vector3 camPos = m_UIMng.MapCamera.transform.position;
		foreach( HEnemyBase enemy in FindObjectsOfType<HEnemyBase>() ) {
			float dist = Vector3.Distance( enemy.transform.position, camPos );
			// Distance is measured from the map camera. Non-targetable enemies are skipped, and
			// with none left no dog spawns and no use is counted.
			if( enemy.IsEnemyTarget() && dist < minDist ) {
				minDist = dist;
				target = enemy;
			}
		}
		if( target == null ) return;

		m_DogModel = Instantiate( dogBase ) as GameObject;
		m_LockCreateDog = true;
		m_DogModel.AddComponent<HPrisonDog>().Init( this, m_UIMng.MapCamera, SceneHunt.SharedInstance.EnemyEmitter, target );
		m_Effect.Counter.UpdateCount();
		if( m_Effect.Counter.IsEnd() ) {
			// 使い切ったら射撃に戻す
			m_Effect.Button.SetDisplay( false );
			m_Effect.Counter.SetDisplay( false );
			m_UIMng.BulletMng.Button.SetDispShootBtn( true );
			m_UIMng.BulletMng.Bullet.SetDispBullet( true );
		}
	}

	private void Init( UIMng uimng )
	{
		m_UIMng = uimng;
		m_Stage = (HuntDefine.EStage)GameMng.Inst.HuntInfo.StageGimmick;
		uimng.GimmickUI = this;
		m_Effect.Init( uimng, this );
		for( int i = 0; i < m_DogModelBase.Length; i++ ) {
			// The loader's index argument is stored rather than i, so each model lands in its own
			// slot whatever order the loads finish in.
			ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( i, m_Stage.ToString() + HuntAssetDefine.PRISON_OBJ_NAME[i], ( idx, obj ) => {
				m_DogModelBase[idx] = obj;
			} );
		}
	}
}
