/*
 * Plays the on-screen sequence when a dog is obtained, and exposes the button and counter of the
 * active side. Init picks the left or right set of ball effect, button effect, counter and button
 * from the configured position, hides the other set and initializes the chosen one. PlayEffect
 * locks the UI, stops the timer and hides the shooting elements. EffectAnim then reveals the ball,
 * button glow, counter and dog button over about 2.3 seconds, refills bullets and releases the
 * locks.
 */
using UnityEngine;
using System.Collections;


// 犬ボタンエフェクト演出.
public class UIPrisonGetDogEffect : MonoBehaviour
{
	private SceneHunt						m_Scene;
	//================================================================================
	//	定数・変数宣言.
	//================================================================================
	/// <summary>初期化判定.</summary>
	private bool							m_Init								= false;
	/// <summary>UI管理.</summary>
	private UIMng						m_UIMng								= null;
	/// <summary>球エフェクト.</summary>
	[SerializeField]
	private GameObject						m_BallEffectL						= null;
	[SerializeField]
	private GameObject						m_BallEffectR						= null;
	/// <summary>ボタンエフェクト.</summary>
	[SerializeField]
	private UIPrisonButtonEffect			m_ButtonEffectL						= null;
	[SerializeField]
	private UIPrisonButtonEffect			m_ButtonEffectR						= null;
	/// <summary>カウンター.</summary>
	[SerializeField]
	private UIPrisonCounter				m_CounterL							= null;
	[SerializeField]
	private UIPrisonCounter				m_CounterR							= null;
	/// <summary>ボタン.</summary>
	[SerializeField]
	private UIPrisonButton					m_ButtonL							= null;
	[SerializeField]
	private UIPrisonButton					m_ButtonR							= null;
	[SerializeField]
	private UIAnchor						m_AnchorL							= null;
	[SerializeField]
	private UIAnchor						m_AnchorR							= null;

	// 球エフェクト.
	private GameObject						m_BallEffect						= null;
	// ボタンエフェクトオブジェクト.
	private UIPrisonButtonEffect			m_ButtonEffect						= null;

	// カウンター管理.
	private UIPrisonCounter				m_Counter							= null;
	public UIPrisonCounter Counter
	{
		get { return m_Counter; }
	}

	// ボタンオブジェクト.
	private UIPrisonButton					m_Button							= null;
	public UIPrisonButton Button
	{
		get { return m_Button; }
	}

	/// <summary>初期化.</summary>
	/// <param name="uimng">UI管理.</param>
	/// <param name="gimmick">親となるギミックのスクリプト.</param>
	public void Init( UIMng uimng, UIGimmickPrison gimmick )
	{
		if( m_Init == true ){
			return;
		}

		// EffectAnim needs the scene later to refill bullets.
		m_Scene = GameMng.Inst.ThisScene<SceneHunt>();
		
		m_UIMng				= uimng;

		// 表示位置に応じて、初期化を行う.
		if( ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eLeft ){
			// This branch serves the left position; any other configured position uses the right
			// set. Only the chosen anchor gets the UI camera.
			m_BallEffect		= m_BallEffectL;
			m_ButtonEffect		= m_ButtonEffectL;
			m_Counter			= m_CounterL;
			m_Button			= m_ButtonL;
			m_AnchorL.uiCamera		= uimng.UICamera;
			m_BallEffectR.SetActive( false );
			m_ButtonEffectR.InVisible();
			m_CounterR.SetDisplay( false );
			m_ButtonR.SetDisplay( false );
		}
		else{
			m_BallEffect		= m_BallEffectR;
			m_ButtonEffect		= m_ButtonEffectR;
			m_Counter			= m_CounterR;
			m_Button			= m_ButtonR;
			m_AnchorR.uiCamera		= uimng.UICamera;
			m_BallEffectL.SetActive( false );
			m_ButtonEffectL.InVisible();
			m_CounterL.SetDisplay( false );
			m_ButtonL.SetDisplay( false );
		}
		// 初期化.
		m_BallEffect.SetActive( false );
		// ボタンエフェクト.
		m_ButtonEffect.Init();
		// カウンター.
		m_Counter.Init();
		// ボタン.
		m_Button.Init( gimmick );
	}


	/// <summary>演出を再生する.</summary>
	/// <param name="effectID">効果ID.</param>
	/// <param name="counter">カウンター.</param>
	public void	PlayEffect( int effectID, int counter )
	{
		// The UI lock, the stopped timer and the enabled touch panel stay in place until
		// EffectAnim finishes and undoes them.
		m_UIMng.Locked = true;
		m_UIMng.Timer.Stop();
		m_UIMng.PanelTouch.enabled = true;
		//情報設定.
		m_Button.SetDogButtonSprite( effectID );
		// ボタンを非表示にする.
		m_Button.SetDisplay( false );
		// カウンターを設定する.
		m_Counter.SetCount( counter );
		// The counter value is set now but shown only after the button glow starts.
		m_Counter.SetDisplay( false );
		// リロード表示を非表示にする.
		m_UIMng.BulletMng.SetReloadingDisp( false );
		m_UIMng.BulletMng.SetDispRifle(false);
		// Bullet input stays locked for the whole sequence.
		m_UIMng.BulletMng.SetLock(true);
		// 球を非表示にして移動させる.

		m_BallEffect.SetActive( false );
		// The coroutine is started by name, so EffectAnim must keep that name.
		StartCoroutine( "EffectAnim" );
	}

	//================================================================================
	//	初期化系.
	//================================================================================

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//================================================================================
	//	演出系.
	//================================================================================
	/// <summary>アイテムの演出.</summary>
	private IEnumerator	EffectAnim()
	{
        // Timeline: the ball appears at 1.6 s, the button glow at 1.8 s, and the counter and dog
        // button at 2.3 s.
        yield return new WaitForSeconds( 1.6f );	// 回している状態からボタンを押して弾くのにかかる時間（マジックナンバー）.
		m_BallEffect.SetActive( true );				// SingleEffBallを有効にして動きをつける.
        yield return new WaitForSeconds( 0.2f );	// ここでも時間差（マジックナンバー）.
		m_ButtonEffect.PlayEffect();				// SingleEffInsideを有効にしてボタンを光らせる.
        yield return new WaitForSeconds(0.5f);		// かなりの時間シトトめる（マジックナンバー）.
		// ダメージ回数と時間を表示する.
		m_Counter.SetDisplay( true );

		m_UIMng.BulletMng.Bullet.SetDispBullet(false);
		
		// 射撃ボタン非表示&犬ボタン表示.
		m_UIMng.BulletMng.Button.SetDispShootBtn(false);
		m_UIMng.BulletMng.Button.SetDispShootBtn(false);
		// The shoot button is hidden and the dog button shown in its place.
		m_Button.SetDisplay( true );
		// ロックを解除する.
		m_Scene.BulletMng.ChargeBulletMax();
		// Bullets are refilled before the lock is lifted; then the touch panel, the UI lock and
		// the timer are released in that order.
		m_UIMng.BulletMng.SetLock( false );
		m_UIMng.PanelTouch.enabled = false;
		m_UIMng.Locked = false;
        m_UIMng.Timer.Resume();
		yield return 0;
	}
}
