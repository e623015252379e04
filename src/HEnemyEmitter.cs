/*
 * Spawns hunt enemies from tagged emit points. Init collects the usable points and starts loading
 * every enemy model; IsInitEnd turns true once all load callbacks have returned. Update then works
 * about once per second while fewer than five enemies are on the field: it takes the next card,
 * picks a random point and spawns the card's model there once loaded. Each enemy reports its death
 * through OnDead, which shrinks the field list and counts the kill. When no card is left, emission
 * ends, and IsAllDead turns true once the field empties.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 敵の出現管理。マップの "EnemyEmitPos" タグの位置から、ハントのカードを順に敵にして出す。
/// 出現位置の名前に敵タイプ名 (Walker, Hunter, Attacker, StrTop, StrRoof) が入っていればそのタイプ、無ければ Walker。
/// </summary>
public class HEnemyEmitter : MonoBehaviour
{
	private const int FIELD_MAX = 5;				// 同時に出ている敵の数
	private const float EMIT_INTERVAL = 1.0f;		// 出現間隔
	private const float BOSS_SCALE = 3.0f;
	private const string EMIT_POS_TAG = "EnemyEmitPos";

	private List<HEnemyBase> m_EnemyList = new List<HEnemyBase>();
	private List<GameObject> m_EmitPosList = new List<GameObject>();
	private bool m_IsTutorial;
	private bool m_IsCardEnd;
	private int m_TutorialIdx;
	private int m_EmitCount;
	private int m_KillCount;
	private int m_LoadCount;
	private int m_LoadMax;
	private float m_EmitTime;

	public bool IsInitEnd { get; private set; }
	public bool IsStop { get; private set; }
	public GameObject MainCamera { get; private set; }
	/// <summary>カードを全部出し切り、最後の敵も倒した</summary>
	public bool IsAllDead { get { return m_IsCardEnd && m_EnemyList.Count == 0; } }

	/// <summary>残りの敵の数</summary>
	public int RestCount
	{
		get {
			// The total comes from the tutorial count or the stage's enemy maximum; the clamp
			// keeps RestCount at zero or above even if kills exceed it.
			int total = m_IsTutorial ? TutorialMng.Inst.Hunt.GetHuntCount() : GameMng.Inst.HuntInfo.GetHuntStageInfo().GetMaxEnemyCount( 0 );
			return Mathf.Max( 0, total - m_KillCount );
		}
	}

	public void Init( int stage, int stageGimmick, GameObject mainCamera )
	{
		MainCamera = mainCamera;
		// The tutorial lasts until the first hunt tutorial is done; it changes where NextCard gets
		// cards from.
		m_IsTutorial = !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete );
		foreach( GameObject pos in GameObject.FindGameObjectsWithTag( EMIT_POS_TAG ) ) {
			// GetEnemySwitch が true のタイプは出さない (ハント開始前・チュートリアルは false)
			if( !GameMng.Inst.HuntInfo.GetEnemySwitch( GetEmitType( pos ) ) ) m_EmitPosList.Add( pos );
		}

		// 敵モデルを先に読んでおく
		string[] models = GameMng.Inst.HuntInfo.GetHuntEnemyModelList();
		m_LoadMax = models.Length;
		// With no models to load, init is done at once; otherwise each callback increments the
		// count, and the last one sets the flag.
		IsInitEnd = ( m_LoadMax == 0 );
		for( int i = 0; i < models.Length; i++ ) {
			ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( i, models[i], ( idx, obj ) => {
				IsInitEnd = ( ++m_LoadCount >= m_LoadMax );
			} );
		}
	}

	public void Stop()
	{
		IsStop = true;
	}

	public void Resume()
	{
		IsStop = false;
	}

	public void DeleteEnemyAll()
	{
		foreach( HEnemyBase enemy in m_EnemyList ) {
			// Destroyed enemies compare equal to null in Unity, so they are skipped.
			if( enemy != null ) Destroy( enemy.gameObject );
		}
		m_EnemyList.Clear();
	}

	/// <summary>ボス: 次のカード (無ければおまけカード) を大きな敵にして出す</summary>
	public void CreateBoss( HuntDefine.EBoss boss, Vector3 pos )
	{
		// Takes a card from the same sequence as normal spawns; the fallback card is used when
		// none is left.
		HuntCardInfo info = NextCard();
		if( info == null ) info = GameMng.Inst.HuntInfo.GetCharityHuntCardInfo();
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, boss.ToString(), ( idx, obj ) => {
			// Bosses have no emit point and are always attackers. This scale is set after Init, so
			// it overrides any EnemyScale.
			HEnemyBase enemy = Spawn( info, obj, pos, HuntDefine.EEnemyType.eAttacker, null );
			if( enemy != null ) enemy.transform.localScale = Vector3.one * BOSS_SCALE;
		} );
	}

	public Transform GetEnemyEmitPos( HEnemyBase enemy )
	{
		return enemy.EmitPos;
	}

	public void OnDead( HEnemyBase enemy )
	{
		m_EnemyList.Remove( enemy );
		m_KillCount++;
	}

	private void Update()
	{
		// No emission happens before the models load, while stopped, after the cards run out, or
		// when there are no usable emit points.
		if( !IsInitEnd || IsStop || m_IsCardEnd || m_EmitPosList.Count == 0 ) return;
		// Drops destroyed enemies so they don't hold field slots.
		m_EnemyList.RemoveAll( e => e == null );
		m_EmitTime -= Time.deltaTime;
		// The timer keeps counting down while the field is full, so a freed slot is filled on the
		// next frame.
		if( m_EmitTime > 0f || m_EnemyList.Count >= FIELD_MAX ) return;
		m_EmitTime = EMIT_INTERVAL;

		HuntCardInfo info = NextCard();
		if( info == null ) {
			// Once this is set, Update never emits again; CreateBoss can still spawn.
			m_IsCardEnd = true;
			return;
		}
		GameObject emitPos = m_EmitPosList[Random.Range( 0, m_EmitPosList.Count )];
		string modelName = GameMng.Inst.HuntInfo.GetHuntEnemyModelName( info.CardTemplateID );
		// The enemy counts toward FIELD_MAX only once this load callback spawns it.
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab( 0, modelName, ( idx, obj ) => {
			Spawn( info, obj, emitPos.transform.position, GetEmitType( emitPos ), emitPos.transform );
		} );
	}

	private HuntCardInfo NextCard()
	{
		// Outside the tutorial, the hunt info supplies the cards, and a null return ends emission.
		if( !m_IsTutorial ) return GameMng.Inst.HuntInfo.GetHuntCardInfo();
		// Tutorial cards are handed out by index, up to the tutorial hunt count.
		if( m_TutorialIdx >= TutorialMng.Inst.Hunt.GetHuntCount() ) return null;
		return GameMng.Inst.HuntInfo.GetTutorialHuntCardInfo( m_TutorialIdx++ );
	}

	private HEnemyBase Spawn( HuntCardInfo info, GameObject model, Vector3 pos, HuntDefine.EEnemyType type, Transform emitPos )
	{
		// A failed model load spawns nothing.
		if( model == null ) return null;
		GameObject obj = Instantiate( model ) as GameObject;
		obj.transform.position = pos;
		HEnemyBase enemy = obj.AddComponent<HEnemyBase>();
		// m_EmitCount gives each spawned enemy a distinct index for its gauge.
		enemy.Init( this, info, GetParam( info ), type, emitPos, m_EmitCount++ );
		m_EnemyList.Add( enemy );
		return enemy;
	}

	/// <summary>シルエットのパラメータ。ハントのマスタに無い時(チュートリアル)は標準値</summary>
	private HEnemyBaseParam GetParam( HuntCardInfo info )
	{
		HuntStageInfo stage = GameMng.Inst.HuntInfo.GetHuntStageInfo();
		if( stage != null ) {
			ZALDENEX.Net.Tm_hunt_silhouette_param_list[] list = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouetteParamList( stage.HuntID );
			// The parameter index is the position of the first master row whose silhouette matches
			// the card; if that slot holds no parameters, the search goes on.
			for( int i = 0; list != null && i < list.Length; i++ ) {
				if( list[i].silhouette != info.Silhouette ) continue;
				HEnemyBaseParam param = GameMng.Inst.HuntInfo.GetEnemyParam( i );
				if( param != null ) return param;
			}
		}
		return new HEnemyBaseParam( 0f, 60, 300, 0.2f, 1f, 3f, 3f, 0.5f, 0.5f, 1f, 1f, 5f, 120f, 0.2f, 10f, 0.5f, 5f,
			0f, 2f, 3f, 1f, 5f, 0.5f, 3f, 1f, 0.3f, 1f, 1f, 1, 1f );
	}

	private static HuntDefine.EEnemyType GetEmitType( GameObject emitPos )
	{
		// Tries each type in enum order and strips the leading "e", so a point named "Pos_Hunter"
		// gives eHunter; the first match wins. The loop relies on eWalker through eStrRoof being
		// contiguous.
		for( HuntDefine.EEnemyType type = HuntDefine.EEnemyType.eWalker; type <= HuntDefine.EEnemyType.eStrRoof; type++ ) {
			if( emitPos.name.Contains( type.ToString().Substring( 1 ) ) ) return type;
		}
		return HuntDefine.EEnemyType.eWalker;
	}
}
