/*
 * Shows the quest-failed animation prefab and raises AnimEnd once all the Animation components
 * under it have stopped. Open instantiates the prefab, attaches this component and calls Init,
 * which collects the animations and starts polling; each frame, Update returns while any of them
 * is playing.
 */
using System;
using UnityEngine;

/// <summary>
/// Direction_MissionFailed
/// </summary>
public class Direction_MissionFailed : MCView, IDisposable {
	public event Action AnimEnd;

	private Animation[]		m_Anim				= null;
	private bool			m_isPlay			= false;

	/// <summary>
	/// 生成
	/// </summary>
	/// <returns></returns>
	public static Direction_MissionFailed Open() 
	{
		var obj = GameObject.Instantiate(MCSceneAssets.Load("Common/UI_QuestFailed")) as GameObject;
		var script	= obj.AddComponent< Direction_MissionFailed >();
		script.Init();

		return script;
	}

	// 破棄
	public virtual void Dispose()
	{
		AnimEnd		= null;
		Destroy(this.gameObject);
	}

	public void Init()
	{
		m_Anim		= transform.GetComponentsInChildren<Animation>();
		m_isPlay	= true;
	}


	// Update is called once per frame
	void Update () 
	{
		if( m_isPlay == false )		return;

		if( m_Anim == null )
		{
			// エラー回避＆フリーズ防止のため終了させる
			AnimEnd();
			return;
		}

		// アニメーション中かチェック、再生中であれば帰る
		for( int i = 0; i < m_Anim.Length; i++ ) {
			if( m_Anim[ i ].isPlaying == false )		continue;

			return;
		}

		// アニメーションが終了したのでイベント実行
		AnimEnd();
		// Polling stops here, so AnimEnd fires once; with no animations found, it fires on the
		// first frame.
		m_isPlay	= false;
	}
}
