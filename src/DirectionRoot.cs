using UnityEngine;
using System;

/// <summary>
/// Direction.
/// </summary>
public class DirectionRoot : MonoBehaviour {

	private Action	DidEnd;
	
	// アニメーション管理
	private UITweener[]		m_Tweens;
	private Animation[]		m_Anims;
	private int				m_EndTweenNum;
	private bool 			m_isInit	= false;

	/// <summary>
	/// The component is enabled only while a Play is in progress, so enabled doubles as the busy
	/// flag.
	/// </summary>
	public bool isAnim { get { return enabled; } }
	/// <summary>
	/// アニメーション終了チェック
	/// </summary>
	/// <value><c>true</c> if this instance is end; otherwise, <c>false</c>.</value>
	private bool isTweenEnd { get { return (( m_Tweens != null) ? m_Tweens.Length == m_EndTweenNum : false ); } }

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init() {
		// Update stays off until Play; without Init, Update switches itself off.
		enabled =	false;
		m_isInit	= true;

		m_Tweens		= transform.GetComponentsInChildren<UITweener>();
		m_Anims			= transform.GetComponentsInChildren<Animation>();
	}

	/// <summary>
	/// Play this instance.
	/// </summary>
	public void Play() {
		Play( () => { } );
	}

	/// <summary>
	/// Playh the specified didEnd.
	/// </summary>
	/// <param name="didEnd">Did end.</param>
	public void Play( Action didEnd) {

		if( m_Tweens != null ) {
			foreach( UITweener tween in m_Tweens) {
				tween.eventReceiver		= gameObject;
				// The tweens report completion by this method name through eventReceiver, so
				// renaming onTweenEnd_DirRoot breaks the end count.
				tween.callWhenFinished	= "onTweenEnd_DirRoot"; 
				tween.enabled			= true;
				tween.Reset();
				tween.Play(true);
			}
		}

		if( m_Anims != null ) {
			foreach( Animation ani in m_Anims ) {
				// Rewinds every state so a replay starts from the first frame.
				foreach( AnimationState state in ani ) { state.time = 0.0f; }
				ani.Play();
			}
		}

		this.DidEnd		= didEnd;
		// The counter is reset on every Play so the finish count compares against a fresh total.
		m_EndTweenNum	= 0;
		enabled			= true;

	}

	// インスペクター登録忘れ防止
	void Start () {
	}

	// 更新
	void Update () {

		if( m_isInit	== false ) {
			enabled		= false;
			return;
		}
		// まずはアニメーション管理	
		bool isAnim = true;
		foreach( Animation ani in m_Anims ) {

			// Disabled Animation components are skipped so they cannot hold the sequence open.
			if( ani.enabled == false )		continue;

			isAnim	&= (ani.isPlaying == false);
		}

		if( isAnim == false )	return;			// アニメーション未終了
		if( isTweenEnd == false )	return;		// アニメーション未終了

		// 演出してないからリセット
		enabled			=	false;

		// イベント終了
		if( DidEnd != null ) {
			DidEnd();
			// Cleared after the call so the callback runs only once per Play.
			DidEnd		= null;
		}
	}

	// アニメーションコールバック
	private void onTweenEnd_DirRoot() {
		m_EndTweenNum++;
	}
}
