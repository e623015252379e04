/*
 * Drives a dog model that runs at an enemy, plays an attack clip, applies a critical hit to that
 * enemy and then removes itself. Init checks its inputs, sets up the base class with the camera
 * and emitter, starts the looping run clip and picks a coroutine by enemy type. Walker-like
 * enemies are chased from the camera position, while straight-type enemies are approached from the
 * emitter's AttackPos point. Both coroutines pass through the run and attack steps using m_Time,
 * m_MoveSpeed and MoveCalc, then release the gimmick's dog lock and destroy the object. Update
 * snaps the dog to the ground about once per second unless that check is locked.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 脱獄モード用犬モデル用クラス.
/// </summary>
public class HPrisonDog : GimmickModelBase
{
	/// <summary>EDog.</summary>
	private enum EAnim {
		eRun						= 0,		// 走る.
		eAttack1					= 1,		// 攻撃
		eAttack2					= 2,		// 攻撃
	};
	private enum EWalkerStep {
		eIdle						= 0,		// 何もない.
		eRunStep					= 1,		// 走るステップ.
		eRotate						= 2,		// 回転ステップ.
		eAttack						= 3,		// 攻撃ステップ.
		eMax								// MAX.
	};
	/// <summary>ATTACK用ポジション部品名称.</summary>
	private const string ATTACK_POS					= "AttackPos";
	/// <summary>横に走り抜ける際にはみ出る距離.</summary>
	private const float	TOP_MOVE_DIST				= 10f;
	/// <summary>テスト用歩く時の距離の差.</summary>
	private const float	DIFF_WALK_DIST				= 3.5f;
	/// <summary>宙返りの距離差.</summary>
	private const float	DIFF_TOP_DIST				= 1f;
	/// <summary>ギミック.</summary>
	private UIGimmickPrison	m_Gimmick				= null;
	/// <summary>敵ベース.</summary>
	private HEnemyBase	m_EnemyBase					= null;
	/// <summary>現在のステップ.</summary>
	private EWalkerStep	m_Step						= EWalkerStep.eIdle;
	/// <summary>チェック判定ロック.</summary>
	private bool m_LockCheckGround					= false;
	/// <summary>角度.</summary>
	private float m_TgtRotY							= 0f;
	/// <summary>更新タイミング用時間.</summary>
	private float m_UpdateTime						= 0f;
	/// <summary>ステップリスト.</summary>
	private Vector3[] m_StepList					= null;
	/// <summary>アニメ名称.</summary>
	private readonly string[] s_AnimName			= {
		"dog_run01",
		"dog_attack01",
		"dog_attack02",
	};
	/// <summary>種類.</summary>
	private EAnim m_AttackType						= EAnim.eAttack1;

	/// <summary>初期化.</summary>
	/// <param name="gimmick">ギミック.</param>
	/// <param name="mainCamera">メインカメラ.</param>
	/// <param name="enemyEmitter">エミッタ.</param>
	/// <param name="enemyBase">敵ベース.</param>
	public void	Init(UIGimmickPrison gimmick, Camera mainCamera, HEnemyEmitter enemyEmitter, HEnemyBase enemyBase)
	{
		// Calling Init a second time destroys this dog instead of initializing it again.
		if( m_Init == true ){
			Destroy( gameObject );
			return;
		}
		// ギミックがなければを判定.
		if( gimmick == null || mainCamera == null || enemyEmitter == null || enemyBase == null ){
			// Any missing dependency destroys the dog before the base class is set up.
			Destroy( gameObject );
			return;
		}
		// 犬用のScale値を適用.
		gameObject.transform.localScale = new Vector3( 0.7f, 0.7f, 0.7f );
		InitBase( mainCamera, enemyEmitter );
		m_Gimmick								= gimmick;
		m_EnemyBase								= enemyBase;
		// 最初に走る.
		m_Anim[s_AnimName[(int)EAnim.eRun]].wrapMode	= WrapMode.Loop;
		// The run clip starts at normal speed; each attack coroutine later sets its own run speed
		// from the gimmick.
		m_Anim[s_AnimName[(int)EAnim.eRun]].speed		= 1f;
		m_Anim.Play( s_AnimName[(int)EAnim.eRun] );
		// アタック種類を更新.
		m_AttackType							= GetAttackAnimType();
		// アニメ値を指定.
		switch( m_EnemyBase.EnemyType )
		{
		// Walker, hunter and attacker enemies share the chase coroutine, which re-aims at the
		// enemy every frame.
		case HuntDefine.EEnemyType.eWalker:
		case HuntDefine.EEnemyType.eHunter:
		case HuntDefine.EEnemyType.eAttacker:	// テストでは同じ.
			StartCoroutine( "PlayWalkerAttack" );
			break;
		case HuntDefine.EEnemyType.eStrTop:		// テストでは同じ.
		case HuntDefine.EEnemyType.eStrRoof:	// テストでは同じ.
			// For straight-type enemies the facing and speed set here are provisional:
			// PlayStraightAttack moves the dog to the first AttackPos point and recomputes
			// direction and speed from there.
			transform.forward						= GetTargetDirection();
			transform.position						= m_MainCamera.transform.position;
			m_StepList								= GetStepPostionList();
			// The speed is the horizontal distance from the camera position to the enemy divided
			// by BASE_TOP_TIME.
			m_MoveSpeed								= GetTargetDistanceForStraight() / m_Gimmick.BASE_TOP_TIME;
			StartCoroutine( "PlayStraightAttack" );
			break;
		default:								// 念のため.
			// Other enemy types destroy the dog without starting any coroutine.
			Destroy( gameObject );
			break;
		}
		// StartCoroutine has already run the chosen coroutine up to its first yield. For straight
		// types the ground lock is therefore already set and this returns early, while a walker
		// dog placed at the camera is dropped onto the ground below it.
		UpdateGround();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update()
	{
		// Nothing runs until m_Init is set.
		if( m_Init == false ){
			return;
		}
		// If the target enemy is gone, the dog lock is released and the dog removed; the rest of
		// this frame still runs, because Destroy takes effect later.
		if( m_EnemyBase == null ){
			m_Gimmick.SetLockCreateDog( false );
			Destroy( gameObject );
		}
		m_UpdateTime							+= Time.deltaTime;
		// Ground snapping runs only after more than one second has built up, then the timer
		// resets, so the raycast happens roughly once per second.
		if( m_UpdateTime <= 1f ){
			return;
		}
		UpdateGround();
		m_UpdateTime							= 0f;
	}

	/// <summary>ウォーカーの攻撃演出.</summary>
	private IEnumerator	PlayWalkerAttack()
	{
		transform.position						= m_MainCamera.transform.position;
		// The dog was just moved to the camera, so this is the horizontal distance from the camera
		// to the enemy.
		var moveDist							= GetTargetDistanceForStraight( m_EnemyBase.transform.position );
		var movePos								= GetMovePosition( 0f, moveDist );
		// GetTargetDirection measures from the camera, not from the dog, and keeps the vertical
		// component.
		transform.forward						= GetTargetDirection( m_EnemyBase.transform.position );
		var animTime							= m_Gimmick.BASE_WALK_TIME;
		// Example: 12 units with a BASE_WALK_TIME of 3 s gives 4 units per second.
		m_MoveSpeed								= moveDist / animTime;
		m_Step	= EWalkerStep.eRunStep;
		// Enemies within 9 horizontal units skip the run step: the whole distance is covered
		// during the attack clip, so animTime becomes the clip's length.
		if( moveDist <= 9f ){
			animTime	= m_Anim[s_AnimName[(int)m_AttackType]].length;
			m_MoveSpeed								= moveDist / animTime;
			m_Step	= EWalkerStep.eAttack;
		}
		m_Time									= 0f;
		m_Anim[s_AnimName[(int)EAnim.eRun]].speed	= m_Gimmick.ANIM_WALK_SPEED;
		// The run step re-aims every frame because the enemy may move.
		while( m_Step == EWalkerStep.eRunStep ){
			m_Time								+= Time.deltaTime;
			transform.forward					= GetTargetDirection( m_EnemyBase.transform.position );
			MoveCalc( transform.forward, true );
			// The switch is timed so that the attack clip ends at animTime; with animTime 3 s and
			// a 1 s clip, the attack starts at 2 s.
			if( m_Time >= animTime - m_Anim[s_AnimName[(int)m_AttackType]].length ){
				m_Step	= EWalkerStep.eAttack;
			}
			yield return null;
		}
		// Once mode stops the attack clip after one play instead of looping like the run clip.
		m_Anim[s_AnimName[(int)m_AttackType]].wrapMode	= WrapMode.Once;
		m_Anim.CrossFade( s_AnimName[(int)m_AttackType], 0.1f );
		var isEndCritical						= false;
		while( m_Step == EWalkerStep.eAttack ){
			m_Time								+= Time.deltaTime;
			// During the attack the dog keeps moving in its last direction without re-aiming.
			MoveCalc( transform.forward, true );
			if( m_Time >= animTime ){
				m_Step	= EWalkerStep.eMax;
			}
			// The critical hit lands once, when m_Time reaches animTime/1.1, about 91% of the way;
			// for animTime 3 s that is about 2.73 s. isEndCritical keeps it from repeating on
			// later frames.
			if( !isEndCritical && m_Time >= animTime / 1.1f ){
				ExecAttackSound();
				m_EnemyBase.CriticalCalc( HEnemyAnim.EDead.eLand, HuntDefine.EResType.eCritical, true, true );
				isEndCritical							= true;
			}
			yield return null;
		}
		// The dog lock is released here, in PlayStraightAttack and in Update, so a dog destroyed
		// another way leaves it set.
		m_Gimmick.SetLockCreateDog( false );
		Destroy( gameObject );
		yield return 0;
	}
	/// <summary>ストレート系の攻撃演出.</summary>
	private IEnumerator PlayStraightAttack()
	{
		// Without an AttackPos list the dog is not moved; it releases the lock and is
		// destroyed.
		if( m_StepList == null ){
			m_Gimmick.SetLockCreateDog( false );
			Destroy( gameObject );
			yield break;
		}
		// Ground snapping stays locked for the rest of the dog's life, so Update and UpdateGround
		// keep the height of the AttackPos point.
		m_LockCheckGround						= true;
		// Only the first entry of the step list is used, as the starting point.
		transform.position						= m_StepList[0];
		// The run stops DIFF_TOP_DIST short, so a dog 6 horizontal units away travels 5.
		var moveDist							= GetTargetDistanceForStraight( m_EnemyBase.transform.position ) - DIFF_TOP_DIST;
		// Unlike the walker, the direction is measured from the dog's own new position and is set
		// only once.
		transform.forward						= GetTargetDirection( m_EnemyBase.transform.position, transform.position );
		gameObject.transform.localScale			= new Vector3( 1.2f, 1.2f, 1.2f );
		var animTime							= m_Gimmick.BASE_TOP_TIME;
		m_MoveSpeed								= moveDist / animTime;
		m_Step									= EWalkerStep.eRunStep;
		m_Anim[s_AnimName[(int)EAnim.eRun]].speed		= m_Gimmick.ANIM_TOP_SPEED;
		// If the target is within 2 horizontal units of the start (moveDist ≤ 1), the run step is
		// skipped and the attack clip covers the remaining distance.
		if( moveDist <= DIFF_TOP_DIST ){
			animTime	= m_Anim[s_AnimName[(int)m_AttackType]].length;
			m_MoveSpeed								= moveDist / animTime;
			m_Step	= EWalkerStep.eAttack;
		}
		m_Time									= 0f;
		while( m_Step == EWalkerStep.eRunStep ){
			m_Time								+= Time.deltaTime;
			MoveCalc( transform.forward, true );
			// The attack clip length is divided by ANIM_TOP_SPEED; for example, animTime 2 s, a 1
			// s clip and speed 2 give a switch at 1.5 s.
			if( m_Time >= animTime - m_Anim[s_AnimName[(int)m_AttackType]].length / m_Gimmick.ANIM_TOP_SPEED ){
				m_Step	= EWalkerStep.eAttack;
			}
			yield return null;
		}
		m_Anim[s_AnimName[(int)m_AttackType]].wrapMode	= WrapMode.Once;
		m_Anim.CrossFade( s_AnimName[(int)m_AttackType], 0.1f );
		var isEndCritical						= false;
		while( m_Step == EWalkerStep.eAttack ){
			m_Time								+= Time.deltaTime;
			MoveCalc( transform.forward, true );
			if( m_Time >= animTime ){
				m_Step	= EWalkerStep.eMax;
			}
			// This is the same single critical hit at animTime/1.1 as in the walker attack.
			if( !isEndCritical && m_Time >= animTime / 1.1f ){
				ExecAttackSound();
				m_EnemyBase.CriticalCalc( HEnemyAnim.EDead.eLand, HuntDefine.EResType.eCritical, true, true );
				isEndCritical							= true;
			}
			yield return null;
		}
		// Releasing the dog lock lets the gimmick create another dog.
		m_Gimmick.SetLockCreateDog( false );
		Destroy( gameObject );
		yield return 0;
	}

	/// <summary>アタックの種類を取得.</summary>
	/// <returns>アタックの種類.</returns>
	private EAnim GetAttackAnimType()
	{
		// Always returns eAttack1, so eAttack2 is never chosen and ExecAttackSound always plays
		// SND2035.
		var attackAnim							= EAnim.eAttack1;	// 1に強制的に合わせる.
		return attackAnim;
	}
	/// <summary>攻撃アニメーションに応じた攻撃音を鳴らす.</summary>
	private void ExecAttackSound()
	{
		// eAttack2 plays nothing, and eRun has no case, so it is silent too.
		switch( m_AttackType ){
		case EAnim.eAttack1:
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2035, false, false );
			break;
		case EAnim.eAttack2:
			break;		// no sound.
		}
	}
	/// <summary>ステップ目の座標を取得する.</summary>
	/// <returns>ステップ目の座標リスト.</returns>
	private Vector3[] GetStepPostionList()
	{
		// 空の座標リストを計算する.
		var enemyEmitPos						= m_EnemyEmitter.GetEnemyEmitPos( m_EnemyBase );
		// No emit point for this enemy gives null, which makes PlayStraightAttack release the lock
		// and destroy the dog.
		if( enemyEmitPos == null ){
			return null;
		}
		var emitPos								= new GameObject[enemyEmitPos.gameObject.transform.childCount];
		var stepPosList							= new Vector3[emitPos.Length];
		// An emit point without children also yields null; the arrays are allocated before this
		// check, and a zero-length array is simply dropped.
		if( emitPos.Length <= 0 ){
			return null;
		}
		// 親からデータを全て取得する.
		for( int i = 0; i < emitPos.Length; ++i ){
			emitPos[i]							= enemyEmitPos.gameObject.transform.GetChild( i ).gameObject;
		}
		// 取得済みデータから、適応している物をとる.
		for( int i = 0; i < emitPos.Length; ++i ){
			// Each slot receives the position of the last child named AttackPos, so every entry
			// holds the same point; if no child has that name, the entries stay at the zero
			// vector.
			for( int j = 0; j < emitPos.Length; ++j ){
				if( emitPos[j].name.Equals( ATTACK_POS ) == true ){
					stepPosList[i]					= emitPos[j].transform.position;
				}
			}
		}
		return stepPosList;
	}
	/// <summary>移動座標を取得.</summary>
	/// <param name="changeAngle">角度.</param>
	/// <param name="enemyDist">距離.</param>
	/// <returns>移動座標.</returns>
	private Vector3 GetMovePosition( float changeAngle, float enemyDist )
	{
		var dirMove								= Camera.main.transform.forward * enemyDist;
		var dirX								= dirMove.x;
		var dirZ								= dirMove.z;
		// This is the same ring calculation as the dog house. For example, camera forward (1,0,0),
		// changeAngle 0 and enemyDist 10 give Atan2 0, deg 0 and (10, y, 0), measured from the
		// world origin.
		var tanRad								= Mathf.Atan2( dirZ, dirX );
		if( tanRad < 0f ){
			tanRad								+= 2f * Mathf.PI;
		}
		var deg									= ( tanRad * 360f / Mathf.PI / 2f ) + changeAngle;
		var posX								= enemyDist * Mathf.Cos( Mathf.PI * deg / 180f );
		var posZ								= enemyDist * Mathf.Sin( Mathf.PI * deg / 180f );
		return			new Vector3( posX, -999.9f, posZ );
	}
	/// <summary>対象までの直線距離を取得する.</summary>
	/// <returns>対象までの直線距離.</returns>
	private float GetTargetDistanceForStraight()
	{
		if( m_EnemyBase == null ){
			return 0f;
		}
		return GetTargetDistanceForStraight( m_EnemyBase.transform.position );
	}
	/// <summary>対象までの直線距離を取得する.</summary>
	/// <param name="targetVec">対象座標.</param>
	/// <returns>対象までの直線距離.</returns>
	private float GetTargetDistanceForStraight( Vector3 targetVec )
	{
		// Height is ignored: from (0,5,0) to (3,0,4) the result is 5.
		return Vector2.Distance( new Vector2( gameObject.transform.position.x, gameObject.transform.position.z ), new Vector2( targetVec.x, targetVec.z ) );
	}
	/// <summary>対象までの方向を取得する.</summary>
	/// <returns>方向ベクトル.</returns>
	private Vector3	GetTargetDirection()
	{
		if( m_EnemyBase == null ){
			// Without an enemy the zero vector is returned.
			return new Vector3();
		}
		return GetTargetDirection( m_EnemyBase.transform.position );
	}
	/// <summary>対象までの方向を取得する.</summary>
	/// <param name="targetVec">対象座標.</param>
	/// <returns>方向ベクトル.</returns>
	private Vector3	GetTargetDirection( Vector3 targetVec )
	{
		// Measured from the camera, so it matches the dog's own direction only while the dog is at
		// the camera position.
		var dirMove								= targetVec - m_MainCamera.transform.position;
		dirMove.Normalize();
		return dirMove;
	}
	/// <summary>対象までの方向を取得する.</summary>
	/// <param name="targetVec">対象座標.</param>
	/// <param name="selfVec">自分の座標.</param>
	/// <returns>方向ベクトル.</returns>
	private Vector3	GetTargetDirection( Vector3 targetVec, Vector3 selfVec )
	{
		var dirMove								= targetVec - selfVec;
		dirMove.Normalize();
		return dirMove;
	}
	/// <summary>ターゲットした場所への向きを設定する.</summary>
	/// <param name="tgtPos">対象座標.</param>
	private void SetTargetRot( Vector3 tgtPos )
	{
		// 目的地への差分を計算する.
		Vector3 vec								= tgtPos - transform.position;
		vec.y									= 0f;
		vec.Normalize();
		// 指定された目印とベクトルを計算する.
		m_TgtRotY						= Vector3.Angle( Vector3.forward, vec );
		// Vector3.Angle gives 0..180 degrees; a target on the left (negative dot with right) is
		// mirrored to 360 minus that, giving a yaw measured clockwise from +Z. Example: vec
		// (-1,0,0) gives 90 and dot -1, so the result is 270.
		float dir						= Vector3.Dot( vec, Vector3.right );
		if( dir < 0f ){
			m_TgtRotY					= 360f - m_TgtRotY;
		}
	}
	/// <summary>回転する処理.</summary>
	/// <param name="rotSpd">回転速度.</param>
	/// <returns>回転終了判定.</returns>
	private bool Rotate( float rotSpd = 120f )
	{
		rotSpd  						*= Time.deltaTime;
		// Turns toward m_TgtRotY by at most rotSpd degrees per second, taking the short way. For
		// example, from yaw 350 toward target 10, the difference 340 is at least 180, so it turns
		// by +rotSpd and wraps past 360.
		float	finY						= transform.eulerAngles.y;
		float	rot							= 0f;
		// rot値を出すのと同時に出力する向きを計算する.
		if( m_TgtRotY > finY ){
			// 目的地がこちらよりも大きい値.
			float	rotValue				= m_TgtRotY - finY;				// 今の値と目的ガの差を計算する.
			if( rotValue < rotSpd ){										// 回したい角度よりも目的地が近い場合.
				rot							= rotValue;
			}
			else if( rotValue < 180f ){							// 回したい角度よりも目的地が小さい場合.
				rot							= rotSpd;
			}
			else{														// それ以外.
				rot							= -rotSpd;
			}
		}
		else if( m_TgtRotY < finY ){
			// 目的地がこちらよりも小さい値.
			float	rotValue				= finY - m_TgtRotY;				// 今の値と目的ガの差を計算する.
			if( rotValue < rotSpd ){										// 回したい角度よりも目的地が近い場合.
				rot							= -rotValue;
			}
			else if( rotValue < 180f ){							// 回したい角度よりも目的地が小さい場合.
				rot							= -rotSpd;
			}
			else{														// それ以外.
				rot							= rotSpd;
			}
		}
		finY							= Mathf.Clamp( finY, 0, 360 );
		gameObject.transform.Rotate( new Vector3( 0f, 1f, 0f ), rot );
		// The return compares the yaw read before this frame's rotation, and is true only when it
		// equals the target exactly.
		return ( finY == m_TgtRotY );
	}
	/// <summary>角度を設定する.</summary>
	/// <param name="angle">角度.</param>
	private void SetAngle( float angle )
	{
		// Adds angle to the current local yaw rather than replacing it.
		Vector3 angleY					= gameObject.transform.localEulerAngles;
		angleY.y						+= angle;
		gameObject.transform.localEulerAngles	= angleY;
	}
	/// <summary>地面の更新.</summary>
	private void	UpdateGround()
	{
		// 地面チェックがロックされている場合.
		if( m_LockCheckGround == true ){
			return;
		}
		// Rayを生成する.
		Ray ray								= new Ray( transform.position, Vector3.down );
		RaycastHit hit;
		// 下向きにRayを飛ばし、地面に当たったら、その高さを犬の地面の高さとする.
		Physics.Raycast( ray, out hit, 100, 1 << 8);
		// With no hit, the position and the shadow are left unchanged.
		if( hit.collider != null ){
			var pos								= transform.position;
			pos.y								= hit.point.y;
			transform.position					= pos;
			if( m_Shadow != null ){
				m_Shadow.Exec( pos.y );
			}
		}
	}
	/// <summary>ジャンプ演出.</summary>
	/// <param name="vecMyPos">座標.</param>
	/// <param name="animTime">アニメ時間.</param>
	private void	JumpCalc( Vector3 vecMyPos, float animTime )
	{
		vecMyPos.x							= gameObject.transform.position.x;
		// The offset is 0.1·sin(π·t/animTime/2.5); at t = animTime it is 0.1·sin(72°) ≈ 0.095. X
		// and Z come from the current position, so only the height is taken from vecMyPos.
		vecMyPos.y							= vecMyPos.y + 0.1f * Mathf.Sin( Mathf.PI * ( m_Time / animTime ) / 2.5f );	// 高さ0.1f * 頂点から始まる感じになったので、最後は2.5f（マジックナンバー）.
		vecMyPos.z							= gameObject.transform.position.z;
		gameObject.transform.position		= vecMyPos;
	}
}
