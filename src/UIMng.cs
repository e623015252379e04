/*
 * Holds the hunt scene's HUD pieces and cameras, set in the inspector, and exposes them through
 * read-only properties. Init must run first: it initializes each HUD, creates the card-get effect
 * for the start language under the effects camera, and creates the tutorial and hunt-result
 * objects. DispGameStart shows or hides the gameplay HUD and starts or stops the timer, all in one
 * step. DispGameEnd stops the timer and hit HUD and hides the controls when play ends.
 */
using UnityEngine;

public class UIMng : MonoBehaviour
{
	// マップ
	[SerializeField]
	private GameObject			m_MapBase;
	[SerializeField]
	private GameObject			m_BulletShotPos;
	// カメラ
	[SerializeField]
	private	UnityEngine.Camera	m_2DCamera;
	[SerializeField]
	private	UnityEngine.Camera	m_3DCamera;
	[SerializeField]
	private UnityEngine.Camera	m_Eff2DCamera;

	// カード取得演出オブジェクト
	[SerializeField]
	private GameObject			m_Card_JP;
	[SerializeField]
	private GameObject			m_Card_EN;

	// タイムアップ
	[SerializeField]
	private UISprite			m_UISprite_TimeIsUp;

	// コンパス
	[SerializeField]
	private	UICompass			m_UICompass;

	// 残り敵数
	[SerializeField]
	private	UIEnemyCountMng			m_UIEnemyCountMng;

	// タイマー
	[SerializeField]
	private	UITimer				m_UITimer;
	/// <summary>
	/// Not serialized. It is assigned in Init from the instantiated card prefab, so CardGet returns
	/// null before Init.
	/// </summary>
	private	UICardGet			m_UICardGet;
	[SerializeField]
	private	UIHit				m_UIHit;
	private UIBossAppTxt		m_UIBossAppTxt;
	[SerializeField]
	private UIBulletMng			m_UIBulletMng;
	[SerializeField]
	private UIPanelTouch		m_UIPanelTouch;
	[SerializeField]
	private UIRed				m_UIRed;
	[SerializeField]
	private UIBlack				m_UIBlack;
	[SerializeField]
	private UIFlush				m_UIFlush;
	[SerializeField]
	private UIGameStart			m_UIGameStart;
	[SerializeField]
	private UITarget			m_Target = null;
	/// <summary>
	/// Both this and m_UIHuntResult are created in Init rather than set in the inspector.
	/// </summary>
	private UITutorial			m_UITutorial;
	private UIHuntResult		m_UIHuntResult;
	public MonoBehaviour		GimmickUI;
	/*設定ここから*/
	public bool Locked{ get; set; }		//trueになるとエネミーのイベント処理が全て止まる
	public bool LockEndJudge{ get; set; }//trueになるとゲーム終了判定をおこなわない
	/*設定ここまで*/

	public UITimer					Timer		{ get { return m_UITimer; } }
	public UICardGet				CardGet		{ get { return m_UICardGet; } }
	public UIHit					Hit			{ get { return m_UIHit; } }
	public UIBossAppTxt				BossAppTxt	{ get { return m_UIBossAppTxt; } }
	public UIBulletMng				BulletMng	{ get { return m_UIBulletMng; } }
	public UIPanelTouch				PanelTouch	{ get { return m_UIPanelTouch; } }
	public UIRed					Red			{ get{return m_UIRed; } }
	public UIBlack					Black		{ get{return m_UIBlack; } }
	public UIFlush					Flush		{ get{return m_UIFlush; } }
	public UIGameStart				GameStart	{ get{return m_UIGameStart; } }
	public UITarget					Target		{ get{return m_Target; } }

	/// <summary>
	/// Reads through the enemy count manager, so it needs m_UIEnemyCountMng to be assigned.
	/// </summary>
	public UIEnemyCount				EnemyCount	{ get{return m_UIEnemyCountMng.EnemyCount; } }

	public UITutorial				Tutorial	{ get{return m_UITutorial; } }
	public UIHuntResult				HuntResult	{ get{return m_UIHuntResult; } }

	public GameObject				MapBase		{ get{ return m_MapBase; } }
	public GameObject				BulletShotPos { get{ return m_BulletShotPos; } }
	public Camera					UICamera	{ get{ return m_2DCamera; } }
	public UnityEngine.Camera		MapCamera	{ get{ return m_3DCamera; } }
	public Camera					Eff2DCamera { get{ return m_Eff2DCamera; } }

	//-----------------------------
	// 関数
	//-----------------------------
	public void Init()
	{

		m_UITimer.Init();

		// カード演出 セットアップ
		GameObject goCard = null;
		// Only a Japanese start language picks the JP prefab. Every other language gets the EN
		// one.
		if( Localization.instance.StartingLanguage == NCLanguage.Japanese )
		{
			goCard = GameObject.Instantiate(m_Card_JP) as GameObject;
		}
		else
		{
			goCard = GameObject.Instantiate(m_Card_EN ) as GameObject;
		}


		goCard.name = "CardGet";
		// Parents the card effect to the 2D effects camera at its local origin, at a scale of 320
		// on each axis.
		goCard.transform.parent        = m_Eff2DCamera.transform;
		goCard.transform.localPosition = UnityEngine.Vector3.zero;
		goCard.transform.localScale    = new UnityEngine.Vector3( 320, 320, 320 );

		m_UICardGet = goCard.GetComponent<UICardGet>();
		// Passes the black fade HUD to the card effect during its setup.
		m_UICardGet.Init( m_UIBlack );

		// ヒットの情報のHUD
		m_UIHit.Init();
		// PC操作用のHUD
		m_UIPanelTouch.Init();
		// 赤フェードのHUD
		m_UIRed.Init();
		// 黒フェードのHUD
		m_UIBlack.Init();
		// 白フェードのHUD
		m_UIFlush.Init();
		// 残り対象数のHUD
		m_UIEnemyCountMng.Init();
		// 弾カウントのHUD
		m_UIBulletMng.Init();
		// ハンティングゲームスタート用HUD
		m_UIGameStart.Init(m_UIBulletMng.MainScoop);

		// Time Is Up非表示処理
		TimeIsUp(false);

		// ターゲットの初期化
		m_Target.Init();

		m_UICompass.Init();

		// Tutorial
		const string UI_ANCHORDIR = "UIHunt/UICamera/Anchor/Panel";
		// Looks the panel up by its full hierarchy path, so renaming or moving any object on that
		// path changes what is found here.
		GameObject goParent = GameObject.Find( UI_ANCHORDIR );
		m_UITutorial = UITutorial.Create();
		// Attaches the tutorial to the anchor panel found above.
		ParentChild.MakeParentChild( goParent, m_UITutorial.gameObject );

		// ハント結果
		m_UIHuntResult = UIHuntResult.Create();

		//	演出処理停止フラグ
		Locked = false;
		// Both flags are cleared on every Init, so a new game starts with enemy events and end
		// judgement active.
		LockEndJudge = false;

	}

	//-----------------------------
	// ゲームの開始・終了関連
	public void DispGameStart(bool disp)
	{
		// UITimerカウント開始・停止
		if(disp)
		{
			// When disp is true the timer is resumed; when false it is stopped, along with hiding
			// the rest of the gameplay HUD.
			m_UITimer.Resume();
		}
		else
		{
			m_UITimer.Stop();
		}

		// UITarget表示非表示
		m_Target.SetDisp(disp);

		// UIGameStart表示非表示
		m_UIGameStart.SetDisp(disp);

		// Scoop表示非表示
		m_UIBulletMng.Button.SetDispShootBtn(disp);

		// UIScoop移動スティック表示非表示
		m_UIBulletMng.MainScoop.enabled = disp;	

		// UICompass表示非表示
		m_UICompass.SetDisp(disp);
	}

	//-----------------------------
	//	Time Is Up
	public void TimeIsUp(bool disp)
	{
		// Toggles only the sprite's enabled flag. Init calls this with false, so the message
		// starts hidden.
		m_UISprite_TimeIsUp.enabled = disp;
	}

	//-----------------------------
	public void DispGameEnd()
	{
		// UIタイマー停止
		m_UITimer.Stop();

		// UIHit停止
		m_UIHit.Stop();

		// UITarget表示非表示
		m_Target.SetDisp(false);

		// UIGameStart
		m_UIGameStart.Invalid();
		
		// Bullet表示非表示
		m_UIBulletMng.Bullet.SetDispBullet(true);
		
		// Scoop表示非表示
		m_UIBulletMng.Button.SetDispShootBtn(false);

		// UIScoop移動スティック表示非表示
		m_UIBulletMng.MainScoop.enabled = false;	

		// UICompass表示非表示
		m_UICompass.SetDisp(false);
		
		// ライフル非表示
		m_UIBulletMng.SetDispRifle(false);
		
		//	リロード表示を殺す
		m_UIBulletMng.SetReloadingDisp( false );
	}

	//-----------------------------
	void Start()
	{
	}

	void Update()
	{
	}
}
