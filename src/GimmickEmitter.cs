/*
 * Spawns gimmicks at scene objects tagged "GimmickEmitPos". Init assigns each position a gimmick
 * type chosen by stage. Then, for each type, it gathers the matching positions, checks whether the
 * stage allows spawning, and picks a random subset without repeats. The subset size comes from
 * hunt info and is capped at the number of matches. CreateGimmick loads the barrel prefab
 * asynchronously and attaches a Barrel at each chosen point. GetGimmickPosition separately returns
 * a random position that is not marked invalid.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
//===========================================
// UIHunt_Gimmick
//===========================================
// 出現させる場所を登録したエディタで配置したGameObjectを
// 参照してギミックを生成する（タグで参照する）
//===========================================
public class GimmickEmitter : MonoBehaviour 
{
	private struct EmitInfo {
		public EGimmick		m_Gimmick;
		public int			m_EmitMin;
		public int			m_EmitMax;
		
		/// <summary>
		/// Normalises the range: a reversed pair is swapped, then a negative lower bound is raised
		/// to zero. For example, (5, -2) becomes (-2, 5) and then (0, 5).
		/// </summary>
		public EmitInfo(EGimmick gimmick, int emitMin, int emitMax) {
			// 番号入れ変え
			if (emitMin > emitMax) {
				int tmp = emitMin;
				emitMin = emitMax;
				emitMax = tmp;
			}
			
			// マイナスはゼロに
			if (emitMin < 0) {
				emitMin = 0;
			}

			m_Gimmick = gimmick;
			m_EmitMin = emitMin;
			m_EmitMax = emitMax;
		}
	}
	
	//　ギミックタイプ
	public enum EGimmick
	{
		eNone = 0,			// ダミー
		eBarrel,			// 樽
		eReliefGoods,		// 救援物資

		/// <summary>
		/// Count sentinel. Init loops from 1 up to, but not including, this value, so eNone is
		/// never spawned.
		/// </summary>
		eMax
	}
	public GameObject		EMIT_POS;

	private	int				m_LoadCount = 0;
	/// <summary>
	/// eMax stands for "no stage set" until Init assigns one.
	/// </summary>
	private HuntDefine.EStage	m_Stage = HuntDefine.EStage.eMax;
	#region PublicMethod
	public void Init(HuntDefine.EStage stage)
	{
		m_Stage = stage;
		// While the tutorial is unfinished, the stage is forced to New York, so barrels are
		// placed.
		if(!TutorialMng.Inst.IsEnd){
			m_Stage = HuntDefine.EStage.eNewYork;
		}
		
		GameObject[] emitPos = GameObject.FindGameObjectsWithTag("GimmickEmitPos");	// 存在するEmitPosにGimmickを振り分ける

		// タグで取得したポジションにギミックを分ける
		for(int i = 1; i < (int)EGimmick.eMax; ++i) {
			EGimmick gimmick = (EGimmick)i;
			ArrayList gimmickPosList = new ArrayList();
			for (int z = 0; z < emitPos.Length; ++z) {
				GimmickEmitPos pos = emitPos[z].GetComponent< GimmickEmitPos >();
				// アタッチしていなかったらつけてあげる
				if (pos == null) {
					// Positions placed without the component get one added, so every tagged object
					// can be read below.
					pos = emitPos[z].AddComponent< GimmickEmitPos >();
				}
				// マップ別の振分けのみ
				switch (m_Stage) {
				case HuntDefine.EStage.eNewYork:	pos.Gimmick = EGimmick.eBarrel;			break;
				case HuntDefine.EStage.eCarrier:	pos.Gimmick = EGimmick.eReliefGoods;	break;
				default: {
						if (GameMng.Inst.HuntInfo.IsEventStageGimmick(0)) {
							pos.Gimmick = EGimmick.eBarrel;
						}
					} break;
				}
				// ギミックと同じだった場合は射出ポジションに加える
				if (gimmick == emitPos[z].GetComponent< GimmickEmitPos >().Gimmick) {
					gimmickPosList.Add (emitPos[z]);
				}

			}
			// ギミック生成
			if (gimmickPosList.Count <= 0) {
				continue;
			}
			// Spawning goes ahead only on New York, or on a stage at or beyond eMax when the event
			// gimmick flag is set. Carrier positions are tagged for relief goods but are skipped
			// here.
			if (m_Stage >= HuntDefine.EStage.eMax) {
				if(false == GameMng.Inst.HuntInfo.IsEventStageGimmick(0)) {
					continue;
				}
			} else if (m_Stage != HuntDefine.EStage.eNewYork) {
				continue;
			}

			//ギミック回数取得
		    int gimmickCount = GameMng.Inst.HuntInfo.GetGimmickCount(emitPos.Length);
			if (gimmickCount > gimmickPosList.Count) {
				gimmickCount = gimmickPosList.Count;
			}
			
			for (int j = 0; j < gimmickCount; j++) {
				// ギミックのポジションをランダムに決めてギミック自体を生成する
				int rndIdx = UnityEngine.Random.Range(0, gimmickPosList.Count);
				GameObject emitObj = (GameObject)gimmickPosList[rndIdx];
				// Removing each picked object means no position receives two gimmicks.
				gimmickPosList.Remove(emitObj);
				CreateGimmick(gimmick, emitObj.transform.position);
			}
		}
	}

	// 生成できるポジションを取る
	public GimmickEmitPos GetGimmickPosition()
	{
		// Only active GimmickEmitPos components are found. The method returns null when none exist
		// or when all are marked invalid.
		GimmickEmitPos[] emitArray = FindObjectsOfType< GimmickEmitPos >();
		if (emitArray.Length <= 0) {
			return null;
		}
		
		// 数を取る
		ArrayList ableList = new ArrayList();
		
		// 空いてるポジションを取る
		for (int i = 0; i < emitArray.Length; ++i) {
			if (!emitArray[i].IsInvalid) {
				ableList.Add(emitArray[i]);
			}
		}
		if (ableList.Count <= 0) {
			return null;
		}

		int rnd = UnityEngine.Random.Range(0, ableList.Count);
		return (GimmickEmitPos)ableList[rnd];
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
	/// <summary>
	/// ギミックを生成する
	/// </summary>
	/// <param name="gimmick">Gimmick.</param>
	private void CreateGimmick(EGimmick gimmick, Vector3 pos)
	{
		// Whatever the gimmick argument, the barrel asset is loaded and given a Barrel component,
		// whose Init hooks up its collider and effect.
		string objName = HuntDefine.EStage.eNewYork.ToString() + HuntAssetDefine.METRO_OBJ_NAME[0];
		ZALDENEXApp.SharedInstance.ModelAssets.LoadModelPrefab(0, objName, (int idx, GameObject obj) =>
			{
				if (obj != null ) {
					//アセット
					GameObject emit = Instantiate(obj);
					emit.transform.position = pos;
					Barrel barrel = emit.AddComponent< Barrel >();
					barrel.Init((bool isLoad) =>
						{
							// Counts barrels whose effect prefab loaded. A failed load adds zero.
							m_LoadCount += isLoad ? 1 : 0;
						});
				}else {

				}
			});

	}
	
	/// <summary>
	/// ギミックポジションを作成する
	/// </summary>
	private void CreateEmitPos()
	{

	}
	#endregion
}
