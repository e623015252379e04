/*
 * Runs the flame gimmick. Init sets up the emitter and reads the duration. StartGimmick turns on
 * the flame objects and the looping sound. Exec must run every frame to burn enemies and to ask
 * the scene to end once time runs out. EndGimmick turns everything off.
 */
using UnityEngine;

/// <summary>
/// ステージのギミック管理。樽などの配置 (GimmickEmitter) と、取得したフレイムの攻撃を扱う。
/// フレイムは前方の敵を一定間隔で焼き、時間が切れるとギミック終了。
/// </summary>
public class GimmickMng
{
	private const float FLAME_TIME = 5.0f;			// フレイム時間 (ギミックの value1 が無い時)
	private const float FLAME_INTERVAL = 0.2f;		// ダメージ間隔
	private const float FLAME_RANGE = 15.0f;		// 届く距離
	private const float FLAME_ANGLE = 30.0f;		// 届く角度 (正面から)
	private const int FLAME_DAMAGE = 50;

	private bool m_IsFire = false;
	private float m_FlameTime = FLAME_TIME;
	private float m_Time = 0f;
	private float m_HitTime = 0f;

	public void Init( int stageGimmick, UIGimmickMng uiGimmickMng, GimmickEmitter emitter )
	{
		if( emitter != null ) emitter.Init( (HuntDefine.EStage)stageGimmick );
		int flameTime = GameMng.Inst.HuntInfo.GetGimmickParam( 1 );
		// Example: a parameter of 8 gives 8 seconds; 0 or less keeps FLAME_TIME.
		if( flameTime > 0 ) m_FlameTime = flameTime;
		SetFlame( false );
	}

	public void StartGimmick()
	{
		// A second start while the flame is burning is ignored, so the timer is not reset.
		if( m_IsFire ) return;
		m_IsFire = true;
		m_Time = 0f;
		// Zero makes the first Exec burn at once, and later burns follow every FLAME_INTERVAL.
		m_HitTime = 0f;
		SetFlame( true );
		SetSE( true, true );
	}

	public void Exec()
	{
		if( !m_IsFire ) return;
		m_Time += Time.deltaTime;
		m_HitTime -= Time.deltaTime;
		if( m_HitTime <= 0f ) {
			m_HitTime = FLAME_INTERVAL;
			Burn();
		}
		if( m_Time >= m_FlameTime ) SceneHunt.SharedInstance.EndGimmick();
	}

	public void EndGimmick()
	{
		m_IsFire = false;
		SetFlame( false );
		SetSE( false, false );
	}

	public void SetSE( bool isPlay, bool isLoop )
	{
		if( isPlay ) {
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2011, isLoop, true );
		} else {
			SoundMng.Inst.SE.Stop( SoundDefine.SE.SND2011 );
		}
	}

	private void Burn()
	{
		Transform cam = Camera.main.transform;
		// Example: 30 degrees gives about 0.866, so an enemy within 15 units counts only if its
		// direction is within 30 degrees of the camera's forward.
		float minDot = Mathf.Cos( FLAME_ANGLE * Mathf.Deg2Rad );
		foreach( HEnemyBase enemy in Object.FindObjectsOfType<HEnemyBase>() ) {
			if( !enemy.IsEnemyTarget() ) continue;
			Vector3 diff = enemy.GetPos() - cam.position;
			if( diff.magnitude > FLAME_RANGE || Vector3.Dot( cam.forward, diff.normalized ) < minDot ) continue;
			GameMng.Inst.QuestMng.HuntQuestMng.Add_Gimmick( enemy.Silhouette );
			enemy.ExpCalc( FLAME_DAMAGE, cam.position, HuntDefine.EResType.eGimmick );
		}
	}

	private void SetFlame( bool on )
	{
		SceneHunt scene = SceneHunt.SharedInstance;
		if( scene == null || scene.FLAME_GIMMICK == null ) return;
		foreach( GameObject flame in scene.FLAME_GIMMICK ) {
			if( flame != null ) flame.SetActive( on );
		}
	}
}
