/*
 * Drives one hunt enemy from spawn to removal. Init is called by the emitter right after
 * AddComponent: it sets HP, makes sure there is a gauge anchor and colliders, attaches an
 * HEnemyColi to the colliders and creates the HP gauge. Update then runs a state machine: appear,
 * idle and wander, approach the camera, attack, and return home. Shots, explosions and one-hit
 * kills all pass through Damage. Reaching zero HP calls Dead, which reports the card and gimmick
 * to SceneHunt, leaves the emitter's list and destroys the object after a delay.
 */
using UnityEngine;

/// <summary>
/// ハントの敵 (ゾンビ) 1体。歩き回り、間隔をおいてカメラ(プレイヤー)に近づいて攻撃する。
/// 撃たれて HP が 0 になるとカードを落として消える。時間は Time.deltaTime で進むのでポーズで止まる。
/// </summary>
public class HEnemyBase : MonoBehaviour
{
	private enum EState { eAppear, eIdle, eWalk, eApproach, eAttack, eBack, eDead }

	private const int SHOT_DAMAGE = 100;			// 通常弾のダメージ
	private const int CRITICAL_RATE = 3;			// 弱点に当てた倍率
	private const int BREAK_RATE = 2;				// ブレイク中の倍率
	private const float EXP_ATTENUATION_DIST = 20f;	// 爆発ダメージが減衰しきる距離
	private const float EXP_MIN_RATE = 0.2f;		// 爆発ダメージの最低割合
	private const float APPEAR_TIME = 0.5f;			// 出現中(狙えない)時間
	private const float ATTACK_DIST = 4f;			// カメラからこの距離まで来て攻撃する
	private const float ARRIVE_DIST = 0.1f;
	private const float DEAD_TIME = 2f;				// 倒れてから消えるまで
	private const float GAUGE_HEIGHT = 1.6f;		// ゲージ位置(モデル原点からの高さ)
	private const string GAUGE_PREFAB = "Hunt/UI/UI_HPGauge";
	private const string GAUGE_PARENT = "UIHunt/UICamera/Anchor/Panel";
	private const string COLI_PREFAB = "Hunt/Enemy/EnemyColi";

	private HEnemyEmitter m_Emitter;
	private HuntCardInfo m_Info;
	private HEnemyBaseParam m_Param;
	private HEnemyAnim m_Anim;
	private UIHPGauge m_Gauge;
	private Vector3 m_Home;
	private Vector3 m_Target;
	private EState m_State = EState.eAppear;
	private float m_Time;
	private float m_AtkWait;
	private float m_Speed;
	private float m_StunTime;
	private float m_BreakTime;
	private bool m_ForceBreak;
	private int m_Hp;
	private int m_HpMax;
	private int m_HitCount;

	public GameObject GaugePosObj { get; private set; }
	public HuntDefine.EEnemyType EnemyType { get; private set; }
	public Transform EmitPos { get; private set; }
	public bool Invisible { get; private set; }
	public int Silhouette { get { return m_Info.Silhouette; } }
	public bool IsDead { get { return m_State == EState.eDead; } }

	public void Init( HEnemyEmitter emitter, HuntCardInfo info, HEnemyBaseParam param, HuntDefine.EEnemyType type, Transform emitPos, int idx )
	{
		m_Emitter = emitter;
		m_Info = info;
		m_Param = param;
		EnemyType = type;
		EmitPos = emitPos;
		m_Home = transform.position;
		// HP is at least 1, so m_HpMax is never zero in the gauge ratio and the enemy can't spawn
		// already dead.
		m_Hp = m_HpMax = Mathf.Max( 1, info.Hp );
		// A zero or negative scale from the parameters leaves the prefab's own scale unchanged.
		if( param.EnemyScale > 0f ) transform.localScale = Vector3.one * param.EnemyScale;
		gameObject.tag = "Enemy";

		Transform gaugePos = transform.Find( "GaugePos" );
		// A model without a GaugePos child gets one at GAUGE_HEIGHT above its origin, so GetPos
		// always has a point to use.
		if( gaugePos == null ) {
			GameObject go = new GameObject( "GaugePos" );
			go.transform.parent = transform;
			go.transform.localPosition = new Vector3( 0f, GAUGE_HEIGHT, 0f );
			gaugePos = go.transform;
		}
		GaugePosObj = gaugePos.gameObject;

		// 当たり判定: 頭は弱点。コライダーの無いモデルには共通の当たり判定を付ける
		if( GetComponentsInChildren<Collider>().Length == 0 ) {
			GameObject coliPrefab = MCSceneAssets.Load( COLI_PREFAB );
			// If the shared collider prefab fails to load, the enemy has no HEnemyColi to receive
			// shots.
			if( coliPrefab != null ) ParentChild.MakeParentChild( gameObject, Instantiate( coliPrefab ) as GameObject );
		}
		// This runs after the shared prefab is attached, so its colliders are included. A collider
		// whose object name contains "Head" counts as the critical spot.
		foreach( Collider coli in GetComponentsInChildren<Collider>() ) {
			HEnemyColi enemyColi = coli.gameObject.AddComponent<HEnemyColi>();
			enemyColi.Init( this, coli.gameObject.name.Contains( "Head" ) );
		}
		m_Anim = new HEnemyAnim( GetComponentInChildren<Animation>(), param.MoveBlendTime );
		CreateGauge( idx );

		// The enemy starts untargetable for APPEAR_TIME seconds; Update clears Invisible when that
		// timer ends.
		Invisible = true;
		m_Time = APPEAR_TIME;
		m_AtkWait = param.AtkWaitSec;
		m_State = EState.eAppear;
	}

	public Vector3 GetPos()
	{
		// Uses the gauge anchor rather than the root, so explosion distance and the card-drop
		// position are measured from about body height.
		return GaugePosObj.transform.position;
	}

	/// <summary>ブレイク中: 一定間隔でブレイク時間だけ弱くなる</summary>
	public bool IsBreak()
	{
		if( IsDead ) return false;
		// SetBreak turns break on permanently, even for cards that are not breakable.
		if( m_ForceBreak ) return true;
		if( !m_Info.IsBreakable || m_Info.BreakSec <= 0f ) return false;
		// The break cycle repeats on elapsed time: BreakInterval seconds normal, then BreakSec
		// seconds broken. E.g. with interval 4 and sec 2, the cycle is 6 s; at 5 s, 5 % 6 = 5 ≥ 4,
		// so broken; at 7 s, 7 % 6 = 1, so not.
		return ( m_BreakTime % ( m_Info.BreakInterval + m_Info.BreakSec ) ) >= m_Info.BreakInterval;
	}

	public bool IsEnemyTarget()
	{
		return !IsDead && !Invisible;
	}

	/// <summary>攻撃しに近づいて来ている</summary>
	public bool IsEnemyTargetAttack()
	{
		return IsEnemyTarget() && ( m_State == EState.eApproach || m_State == EState.eAttack );
	}

	public void Stun( float sec )
	{
		// Replaces any remaining stun rather than adding to it. While it is positive, Update
		// counts it down and skips all behaviour.
		m_StunTime = sec;
	}

	public void SetBreak()
	{
		m_ForceBreak = true;
	}

	/// <summary>弾が当たった</summary>
	public void HitCalc( bool isCritical, Vector3 hitPos )
	{
		if( IsDead ) return;
		SceneHunt.SharedInstance.HitUI( true );
		// E.g. a head shot during break deals 100 × 3 × 2 = 600 damage.
		int damage = SHOT_DAMAGE * ( isCritical ? CRITICAL_RATE : 1 ) * ( IsBreak() ? BREAK_RATE : 1 );
		Damage( damage, isCritical ? HuntDefine.EResType.eCritical : HuntDefine.EResType.eNormal, HEnemyAnim.EDead.eLand );
	}

	/// <summary>爆発: 中心から離れるほどダメージが減る</summary>
	public void ExpCalc( int damageMax, Vector3 center, HuntDefine.EResType type )
	{
		if( IsDead ) return;
		// The rate falls linearly from 1 at the centre to the 0.2 floor. E.g. 10 units away gives
		// 1 − 10/20 = 0.5, so a 1000 maximum deals 500; beyond 16 units the floor applies.
		float rate = Mathf.Clamp( 1f - ( GetPos() - center ).magnitude / EXP_ATTENUATION_DIST, EXP_MIN_RATE, 1f );
		Damage( (int)( damageMax * rate ), type, HEnemyAnim.EDead.eBlow );
	}

	/// <summary>一撃で倒す (犬の攻撃など)</summary>
	public void CriticalCalc( HEnemyAnim.EDead dead, HuntDefine.EResType type, bool isHitUI, bool isShake )
	{
		if( IsDead ) return;
		if( isHitUI ) SceneHunt.SharedInstance.HitUI( true );
		if( isShake ) SceneHunt.SharedInstance.Shake( SceneHunt.EShake.eShoot );
		// Dealing exactly the remaining HP brings it to zero and so triggers Dead.
		Damage( m_Hp, type, dead );
	}

	private void Damage( int damage, HuntDefine.EResType type, HEnemyAnim.EDead dead )
	{
		// Every damaging hit counts, including the killing one; the total is reported with the
		// card.
		m_HitCount++;
		m_Hp -= damage;
		// The ratio is clamped at 0, so overkill damage doesn't push the gauge negative.
		if( m_Gauge != null ) m_Gauge.SetGaugeAnim( Mathf.Max( 0f, (float)m_Hp / m_HpMax ) );
		if( m_Hp <= 0 ) Dead( type, dead );
	}

	private void Dead( HuntDefine.EResType type, HEnemyAnim.EDead dead )
	{
		// Read before the state changes, because IsBreak returns false once the enemy is dead.
		bool isBreak = IsBreak();
		m_State = EState.eDead;
		// Clearing the tag and disabling the colliders stop further hits; HEnemyColi also ignores
		// disabled colliders.
		gameObject.tag = "Untagged";
		foreach( Collider coli in GetComponentsInChildren<Collider>() ) coli.enabled = false;
		m_Anim.PlayDead( dead );

		Vector3 pos = GetPos();
		SceneHunt.SharedInstance.SetCardGet( new HuntCardGetInfo( m_Info, type, m_HitCount ), m_Info.IsBonus, isBreak, pos );
		SceneHunt.SharedInstance.SetGimmick( pos, transform.position.y );
		// Leaving the list here keeps the emitter's field count and kill count current before the
		// object is destroyed DEAD_TIME seconds later.
		m_Emitter.OnDead( this );
		Destroy( gameObject, DEAD_TIME );
	}

	private void CreateGauge( int idx )
	{
		GameObject prefab = MCSceneAssets.Load<GameObject>( GAUGE_PREFAB );
		GameObject parent = GameObject.Find( GAUGE_PARENT );
		// Without the prefab or the UI parent, the enemy runs with no gauge; Damage checks for
		// that null.
		if( prefab == null || parent == null ) return;
		GameObject go = Instantiate( prefab ) as GameObject;
		ParentChild.MakeParentChild( parent, go );
		m_Gauge = go.GetComponent<UIHPGauge>();
		if( m_Gauge == null ) m_Gauge = go.AddComponent<UIHPGauge>();
		m_Gauge.Init( idx, gameObject, 1f, 1f, m_Info.IsBonus );
	}

	private void Update()
	{
		if( IsDead ) return;
		float dt = Time.deltaTime;
		// Break time keeps advancing while stunned or stopped, so the break cycle never pauses
		// while the enemy is alive.
		m_BreakTime += dt;
		if( m_StunTime > 0f ) {
			m_StunTime -= dt;
			return;
		}
		// Checked after the stun countdown, so a stun still wears off while the emitter is
		// stopped.
		if( m_Emitter.IsStop ) return;

		switch( m_State ) {
		case EState.eAppear:
			m_Time -= dt;
			if( m_Time <= 0f ) {
				Invisible = false;
				ToIdle();
			}
			break;
		case EState.eIdle:
			m_Time -= dt;
			m_AtkWait -= dt;
			// Attacking needs both an expired attack wait and CanAttack; otherwise the enemy
			// wanders once its idle time runs out. The attack wait keeps counting during walks
			// too.
			if( m_AtkWait <= 0f && CanAttack() ) {
				m_State = EState.eApproach;
				m_Anim.Play( HEnemyAnim.EAnim.eRun, m_Param.AtkAnimSpd );
			} else if( m_Time <= 0f ) {
				ToWalk();
			}
			break;
		case EState.eWalk:
			m_AtkWait -= dt;
			if( MoveTo( m_Target, m_Speed, dt ) ) ToIdle();
			break;
		case EState.eApproach:
			Vector3 cam = m_Emitter.MainCamera.transform.position;
			// The target is the point ATTACK_DIST units from the camera, on the horizontal line
			// toward the enemy, at the enemy's own height.
			Vector3 dir = transform.position - cam;
			dir.y = 0f;
			Vector3 target = cam + dir.normalized * ATTACK_DIST;
			target.y = transform.position.y;
			if( MoveTo( target, m_Param.AtkMoveSpeed, dt ) ) {
				m_State = EState.eAttack;
				m_Time = m_Param.AtkWaitSecBeforeAtk;
				m_Anim.Play( HEnemyAnim.EAnim.eAttack, m_Param.AtkAnimSpd );
			}
			break;
		case EState.eAttack:
			m_Time -= dt;
			if( m_Time <= 0f ) {
				// With an AttackDmgRatio of 0.2, about one attack in five uses the large damage
				// shake.
				SceneHunt.SharedInstance.Attack( ( Random.value < m_Param.AttackDmgRatio ) ? SceneHunt.EShake.eDamageL : SceneHunt.EShake.eDamageS );
				m_State = EState.eBack;
				m_Target = m_Home;
				m_Anim.Play( HEnemyAnim.EAnim.eRun, m_Param.AtkAnimSpd );
			}
			break;
		case EState.eBack:
			if( MoveTo( m_Target, m_Param.AtkMoveSpeed, dt ) ) {
				// After returning home, the next attack waits the normal wait plus the
				// after-attack wait.
				m_AtkWait = m_Param.AtkWaitSec + m_Param.AtkWaitSecAfterAtk;
				ToIdle();
			}
			break;
		}
	}

	/// <summary>歩きの敵以外が、プレイ中にだけ攻撃する</summary>
	private bool CanAttack()
	{
		SceneHunt scene = SceneHunt.SharedInstance;
		// Walkers never attack, and no attack happens when there is no scene.
		if( EnemyType == HuntDefine.EEnemyType.eWalker || scene == null ) return false;
		// Attacks are allowed only while IsGameStart is false, no card-get is showing and the UI
		// is not locked.
		return !scene.IsGameStart && !scene.IsCardGet && !scene.UIManager.Locked;
	}

	private void ToIdle()
	{
		m_State = EState.eIdle;
		m_Time = Random.Range( m_Param.IdleTimeMin, m_Param.IdleTimeMax );
		m_Anim.Play( HEnemyAnim.EAnim.eIdle, 1f );
	}

	private void ToWalk()
	{
		m_State = EState.eWalk;
		// Picks a random point within WalkRange of home on the horizontal plane, so wandering
		// stays around the spawn point.
		float angle = Random.Range( 0f, Mathf.PI * 2f );
		float dist = Random.Range( 0f, m_Param.WalkRange );
		m_Target = m_Home + new Vector3( Mathf.Cos( angle ) * dist, 0f, Mathf.Sin( angle ) * dist );
		m_Speed = Random.Range( m_Param.WalkSpeedMin, m_Param.WalkSpeedMax );
		m_Anim.Play( HEnemyAnim.EAnim.eWalk, m_Param.WalkAnimSpd );
	}

	/// <summary>水平に目的地へ向かう。着いたら true</summary>
	private bool MoveTo( Vector3 target, float speed, float dt )
	{
		Vector3 diff = target - transform.position;
		diff.y = 0f;
		// Snaps onto the target when it is within ARRIVE_DIST or within one frame's step, so the
		// enemy never overshoots. E.g. at speed 3 and dt 0.05, it snaps within 0.15.
		if( diff.magnitude <= Mathf.Max( ARRIVE_DIST, speed * dt ) ) {
			// Only x and z are set; this method never changes the height.
			transform.position = new Vector3( target.x, transform.position.y, target.z );
			return true;
		}
		// Faces the direction of travel; diff is flat, so the model stays upright.
		transform.forward = diff.normalized;
		transform.position += diff.normalized * ( speed * dt );
		return false;
	}
}
