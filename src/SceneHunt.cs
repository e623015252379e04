/*
 * Runs the hunt scene as a per-frame state machine. Start loads the map prefab asynchronously, and
 * its callback starts InitOthers, which sets up bullets, gimmicks, enemies and input and then sets
 * m_Init so that Update begins dispatching on m_Step. Other code reaches the scene through the
 * static SharedInstance and reports events through methods such as SetCardGet, Attack, SetGimmick
 * and GetGimmick; these stop the timer, disable buttons and switch m_Step, and the matching Exec
 * handler later restores them and returns to eGame. Touch drags are averaged over a short ring
 * buffer and applied as camera yaw and pitch, with a shake offset added on top. When the timer or
 * the tutorial ends, SetResult leads through the result presentation to a server end request and
 * then to the result scene.
 */
using System.Collections;
using UnityEngine;

public class SceneHunt : SceneBase
{
    /// <summary>
    /// Selects the camera shake preset used in Shake. In Attack, eDamageS and eDamageL also choose
    /// how long input stays locked.
    /// </summary>
    public enum EShake
    {
        eStop,
        eShoot,
        eDamageS,
        eDamageL,
    }
    
    /// <summary>
    /// Update calls one handler per value. eWait does nothing each frame and is held while a
    /// tutorial popup, a network request or a scene change waits for a callback that sets the next
    /// step.
    /// </summary>
    private enum EStep
    {
        eWait,
        eTutorialWait,
        eStart,
        eGame,
        eCardGet,
        eBossDirection,
        eGimmick,
        eResult,
        eEnd,
    }
    
    private enum ESubStepBossDirection
    {
        eFadeOut,
        eFade,
        eFadeIn,
    }
    
    // ------------------------------
    //  スコアマーク定数
    // ------------------------------
    private const float CONTROLL_VALID_RANGE = 230.0f;  // 操作有効範囲

    // ----- Cameraシェイク -----
    // カード獲得
    private const float CARD_GET_DISP_TIME = 3.0f;
    
    private const float RESULT_TIME = 5.0f;

    /// <summary>
    /// Shake presets are passed to Vibrate.Set in the order direction, scale, term, rate, although
    /// they are declared here term first. Shoot kicks along -X with a small scale, and damage kicks
    /// along +X with a much larger scale.
    /// </summary>
    private const float SHAKE_TERM_SHOOT = 60.0f;
    private const float SHAKE_SCALE_SHOOT = 3.0f;
    private const float SHAKE_WEEK_RATE_SHOOT = 0.5f;

    private const float SHAKE_TERM_DAMAGE_S = 5.0f;
    private const float SHAKE_SCALE_DAMAGE_S = 50.0f;
    private const float SHAKE_WEEK_RATE_DAMAGE_S = 0.9f;

    private const float SHAKE_TERM_DAMAGE_L = 5.0f;
    private const float SHAKE_SCALE_DAMAGE_L = 100.0f;
    private const float SHAKE_WEEK_RATE_DAMAGE_L = 0.9f;

    /// <summary>
    /// Used twice: as the black-screen delay set in SetResult and counted down in ExecResult
    /// substep 0, and as the pause after the HuntResult animation in substep 2.
    /// </summary>
    private const float RESULT_WAIT_TIME = 1.5f;
    /// <summary>
    /// Seconds that input stays locked after Attack. CheckInputInvalid counts this down with
    /// Time.deltaTime, and only while ExecGame runs.
    /// </summary>
    private const float ATTACKED_STIFF_TIME_S = 1.0f;
    private const float ATTACKED_STIFF_TIME_L = 3.0f;
    /// <summary>
    /// Maximum ray length for the UI button test in CheckBntHit.
    /// </summary>
    private const float UI_BTN_RAY_DIST = 1000.0f;

    // ------ スクロール --------
    private const int MOVE_VALUE_LOG_NUM = 6;
    private const float SENSITIVITY_X = 5.0f;
    private const float SENSITIVITY_Y = 5.0f;
    // 移動量の抑制値
    private const float MOVE_ATTENUATION_RATE = 0.9f;
    /// <summary>
    /// Pitch limits in degrees, applied to rotationY in ApplyToCamera; the camera's X angle is
    /// -rotationY, so it stays within -60..60.
    /// </summary>
    private const float MINIMUM_Y = -60.0f;
    private const float MAXIMUM_Y = 60.0f;
    /// <summary>
    /// Multiplies the averaged drag in pixels into degrees. Example: an average of -10 px times
    /// 0.15 with a UI scale of 1 gives m_AddRotX = 1.5.
    /// </summary>
    private const float TOUCH_TO_REAL_RATE = 0.15f; // タッチからリアル移動量を算出する際の除算値
    /// <summary>
    /// A per-frame drag longer than 300 px is treated as a jump and replaced by zero before it is
    /// logged.
    /// </summary>
    private const float VALID_MOVE_VALUE = 300.0f; // 正常な値として取得できる移動量
    /// <summary>
    /// Serves two purposes: it scales every per-frame drag delta (×0.3), and it is passed as two of
    /// the arguments to SetNextScene in ExecEnd.
    /// </summary>
    private const float MIN_SCALE = 0.3f;

    // ------------------------------
    //  インスタンス
    // ------------------------------
    public static SceneHunt SharedInstance = null;

    // ------------------------------
    //  パブリック変数
    // ------------------------------
    public GameObject[] FLAME_GIMMICK;

    // カメラ
    [SerializeField] private UIMng m_UIMng = null;              // UI管理
    [SerializeField] private Camera m_MainCamera = null;        // メインカメラ
    [SerializeField] private Camera m_UiCamera = null;          // UIカメラ
    [SerializeField] private HEnemyEmitter m_EnemyEmitter = null;   // エネミーエミッタ
    [SerializeField] private GimmickEmitter m_GimmickEmitter = null;// ギミックエミッタ
    [SerializeField] private UIGimmickMng m_UIGimmickMng = null;    // UIギミック管理
    /// <summary>
    /// When the flag is set, IsGimmickAppear uses DEBUG_FLAME_POP_RATIO as the spawn probability in
    /// place of the server parameter.
    /// </summary>
    [SerializeField] private bool DEBUG_FLAME_POP_FLAG = false;
    [SerializeField] private float DEBUG_FLAME_POP_RATIO = 1.0f;
        
    // ------------------------------
    //  シーケンス変数
    // ------------------------------
    private bool m_Init = false;
    /// <summary>
    /// Set by SetResult. From then on, SetCardGet, CheckEnd, a shoot-button release and a
    /// flame-button press all return early.
    /// </summary>
    private bool m_EndHunt = false;         // ハント終了
    /// <summary>
    /// Read in the eMemCache branch of the RequestHuntEnd callback to decide between an immediate
    /// Reboot and a dialog that reboots on OK.
    /// </summary>
    private bool m_IsRetry = false;
    private bool m_IsDebugBullet = false;
    /// <summary>
    /// Half the screen size in pixels, filled in InitOthers.
    /// </summary>
    private Vector2 m_ScreenCentor = new Vector2(0.0f, 0.0f);

    // 弾管理
    private BulletMng m_BulletMng = new BulletMng();
    // ギミック管理
    private GimmickMng m_GimmickMng = new GimmickMng();
        
    // ギミック取得
    private GimmickIcon m_GimmickIcon = null;

    // 方向カーソル
    private UIDirCursorMng m_UIDirCursorMng = new UIDirCursorMng();

    /// <summary>
    /// Both values are copied from HuntInfo in Start. m_StageGimmick selects the gimmick rules: 1
    /// and 100 in SetGimmick, 2 for the casino play and 6 for MetroEx in ExecCardGet.
    /// </summary>
    private int m_Stage = 0;
    private int m_StageGimmick = 0;

    // ボス戦ステップ
    private EStep m_Step = EStep.eStart;
    /// <summary>
    /// A timer shared by several steps, and each step sets it before use: InitOthers sets 1.0 for
    /// the GameStart delay, SetCardGet sets 0 for the 0.5 s count-up, BossDirection sets 1.0, and
    /// SetResult and ExecResult set RESULT_WAIT_TIME.
    /// </summary>
    private float m_Time = 0.0f;

    /// <summary>
    /// Holds the camera rotation applied in the previous frame. ApplyToCamera reads its y as the
    /// yaw base and then rewrites it. InitOthers and BossDirection reseed it from the camera.
    /// </summary>
    private Vector3 m_LocalEulerAngles = new Vector3();
    /// <summary>
    /// Vibrate.Update is called only from ExecGame. Its Shake offset is added to the rotation in
    /// ApplyToCamera.
    /// </summary>
    private Vibrate m_CameraVibrate = new Vibrate();

    // インプット
    // カメラ状態遷移
    private int m_SubStep = 0;
    /// <summary>
    /// Remaining stiff time in seconds; only meaningful while m_InputInvalid is true.
    /// </summary>
    private float m_InputInvalidTime = 0.0f;

    /// <summary>
    /// Set to true while a shoot or flame button is held. A single touch with m_Btn set cannot
    /// drive the camera in GetScrollFromInputTouch.
    /// </summary>
    private bool m_Btn = false;
    /// <summary>
    /// Set by BtnPanelTouch. GameStart clears it when the panel is enabled and then waits for it in
    /// substep 1 if no fever effect is running.
    /// </summary>
    private bool m_PanelTouch = false;

    //--- 撃破ボーナス ---
    private bool m_Boss = false;

    //--
    private int m_GimmickGetCount = 0;
    /// <summary>
    /// True from GetGimmick until EndGimmick. While set, Shoot is blocked, no new icon spawns,
    /// ExecGame runs m_GimmickMng.Exec and the flame button starts the gimmick attack.
    /// </summary>
    private bool m_GimmickGet = false;

    /// <summary>
    /// Records whether the latest shot hit; written by HitUI and by the public IsHit setter.
    /// </summary>
    private bool m_IsHit = false;

    //--- カード取得 ---
    private ArrayList m_TackHuntCardInfoList = new ArrayList();	// 取得したカードを一時的に格納
    /// <summary>
    /// Runs in parallel with m_TackHuntCardInfoList: entry i is the bonus flag for queued card i.
    /// Both lists are added to in SetCardGet and removed from together in ExecCardGet.
    /// </summary>
    private ArrayList m_BonusList = new ArrayList();
    /// <summary>
    /// Cards confirmed once their display starts. This list is sent in RequestHuntEnd and handed to
    /// HuntInfo in GetNewCard.
    /// </summary>
    private ArrayList m_GetHuntCardInfoList = new ArrayList();        // 取得したリアルカードを一時的に格納

    //--- チュートリアル ---
    private bool m_isFixedGame = false;

    /// <summary>
    /// Set by StartHuntFeverEffect. End turns true in the effect's completion callback, or in the
    /// server response callback when one is needed.
    /// </summary>
    private bool m_HuntFeverEffectStart;
    private bool m_HuntFeverEffectEnd;

    // インプット無効
    private bool m_InputInvalid = false;

    // タッチスクロール
    private int m_FingerId = -1;
    /// <summary>
    /// Touch scroll state. m_FingerId is -1 when no finger is tracked; otherwise m_PrePos and
    /// m_CurrPos hold that finger's last two positions.
    /// </summary>
    private Vector2 m_CurrPos = new Vector2(0.0f, 0.0f);
    private Vector2 m_PrePos = new Vector2(0.0f, 0.0f);
    private Vector2 m_MoveValue = new Vector2(0.0f, 0.0f);
    private Vector2 m_MoveValueAverage = new Vector2(0.0f, 0.0f);
    /// <summary>
    /// Ring buffer of the last six per-frame drag deltas. m_MoveValueLogCount is the next write
    /// slot and wraps modulo MOVE_VALUE_LOG_NUM.
    /// </summary>
    private Vector2[] m_MoveValueLog = new Vector2[MOVE_VALUE_LOG_NUM];
    private int m_MoveValueLogCount = 0;
    private float m_AddRotX = 0.0f;
    private float m_AddRotY = 0.0f;
    /// <summary>
    /// rotationY accumulates pitch and is clamped. rotationX is recomputed each frame from the yaw
    /// base plus the current delta.
    /// </summary>
    private float rotationY = 0.0f;
    private float rotationX = 0.0f;

    //--- 入力関係 -----
    public int GetCardNum
    {
        get
        {
            // Counts only cards whose display has started; cards still queued in
            // m_TackHuntCardInfoList are not included.
            return m_GetHuntCardInfoList.Count;
        }
    }

    public BulletMng BulletMng
    {
        get { return m_BulletMng; }
    }

    public UITarget Target
    {
        get { return m_UIMng.Target; }
    }

	public bool IsGameStart 
    {
        // True only during the opening sequence step, not while the game runs.
        get { return (m_Step == EStep.eStart) ? (true) : (false); }
	}

    public bool IsCardGet
    {
        get { return ( m_Step == EStep.eCardGet ) ? ( true ) : ( false ); }
    }

	public bool IsHit
    {
		get { return m_IsHit; }
		set { m_IsHit = value; }
	}

	public bool IsDamage
	{
		// Returns the stiff flag, which stays true from Attack until the countdown in
		// CheckInputInvalid ends or a card get clears it.
		get { return m_InputInvalid; }
	}

    public UIMng UIManager
	{
		get { return m_UIMng; }
	}

	public HEnemyEmitter EnemyEmitter
	{
		get { return m_EnemyEmitter; }
	}

    // ------------------------------
    //  ギミック関係ロジック
    // ------------------------------
    // ギミック出現
	public void SetGimmick( Vector3 vecPos, float posY )
    {
        // While an icon is held in m_GimmickIcon, no further icon is created.
        if ( m_GimmickIcon != null ){
            return;
        }
        
        // Caps icons per hunt. m_GimmickGetCount only increases, so once it reaches gimmickMax no
        // more icons appear in this scene.
        int gimmickMax = GameMng.Inst.HuntInfo.GetGimmickCount( 0 );
        
        // Only stage gimmick values 1 and 100 can spawn an icon; any other value leaves the switch
        // without effect.
        switch ( m_StageGimmick ){
        case 1:
            if ( !m_GimmickGet && ( m_GimmickGetCount < gimmickMax ) ){
                if ( IsGimmickAppear() ){
                    m_GimmickGetCount++;
                    m_GimmickIcon = GimmickIcon.Create( this, vecPos, posY );
                }
            }
            break;
        case 100:
            // For the event gimmick 100, an icon also requires m_Stage of at least 7 and the event
            // stage gimmick flag for index 1.
            if ( m_Stage < 7 ){
                return;
            }
            if ( !GameMng.Inst.HuntInfo.IsEventStageGimmick(1) ){
                return;
            }
            if ( !m_GimmickGet && ( m_GimmickGetCount < gimmickMax ) )
            {
                if ( IsGimmickAppear() )
                {
                    m_GimmickGetCount++;
                    m_GimmickIcon = GimmickIcon.Create( this, vecPos, posY );
                }
            }
            break;
        }
    }

    // ギミック取得時処理
    public void GetGimmick()
    {
        // メインで入力するボタンたち
        //--------------------------------------------------------
        // タイマー停止
        m_UIMng.Timer.Stop();
        // 警告表示
        m_UIMng.Red.CardGetInvisible();
        // ボタン無効化
        m_UIMng.BulletMng.Button.SetShootBullet(false, false);
        // リロードカウント停止
        m_BulletMng.SetReloadingDisp(false);


        //-----------------------------
        m_GimmickGet = true;

        // ExecGimmick plays the gimmick animation and then returns to eGame. The timer stopped
        // above is restarted only through ResumeGame.
        m_Step = EStep.eGimmick;
        m_SubStep = 0;
    }

    // ギミック開始時処理
    public void StartGimmick()
    {
        // 通常のバレット表示を非表示にして
        m_UIMng.BulletMng.SetDispBullet(false);
        // ギミックバレットを表示する
        m_UIGimmickMng.SetDisp(true, false);
        // ギミック解除されるまでは無制限に打てるので
        m_BulletMng.ChargeBulletMax();
    }

    // ゲーム再開
    public void ResumeGame()
    {
        // タイマー開始
        m_UIMng.Timer.Resume();

        // Clearing m_Btn stops a stale button-held flag from blocking single-finger camera
        // dragging once play resumes.
        m_Btn = false;
        m_Step = EStep.eGame;
    }

    // ギミック終了時
    public void EndGimmick()
    {
        // Clearing the flag re-enables Shoot and SetGimmick and stops ExecGame from running
        // m_GimmickMng.Exec.
        m_GimmickGet = false;
                
        // ギミックバレットを非表示にして
        m_UIGimmickMng.SetDisp( false, false );
        // 通常のバレットを表示して
        m_UIMng.BulletMng.SetDispBullet( true );
        // ボタン有効
        m_UIMng.BulletMng.Button.SetShootBullet( true, true );
        // ギミック管理終了
        m_GimmickMng.EndGimmick();
        // The button release that triggered the gimmick may never arrive, so m_Btn is cleared here
        // to free camera dragging.
        m_Btn = false;
    }

    // ------------------------------
    //  カード
    // ------------------------------
    // カード獲得時
    public void SetCardGet( HuntCardGetInfo cardGetInfo, bool isBonus, bool isBreak, Vector3 deadPos )
    {
        // Runs before the m_EndHunt check, so the gimmick sound change also happens for kills
        // reported after the hunt has ended.
        m_GimmickMng.SetSE( false, false );

        // ハントが終了した後ははじく
        if ( m_EndHunt ) { return; }

        // チュートリアルで予約した敵をやっつけたら止める
        if ( m_isFixedGame ) m_EnemyEmitter.Stop();

        // メインで入力できないボタンたち
        //--------------------------------------------------------
        // タイマー停止
        m_UIMng.Timer.Stop();
        // 警告表示
        m_UIMng.Red.CardGetInvisible();
        // ボタン無効化
        m_UIMng.BulletMng.Button.SetShootBullet(false, true);
        //---------------------------------------------------------
        // エネミーカウント表示
        m_UIMng.EnemyCount.SetUpdate( false );
        // リロードカウント停止
        m_BulletMng.SetReloadingDisp( false );


        // Stamps the card with the hunt time at the moment of the kill.
        cardGetInfo.AddHuntTime( m_UIMng.Timer.GetHuntTime() );
        
        // 取得したカードを一時保存
        m_TackHuntCardInfoList.Add( cardGetInfo );
        // Cards are queued and not shown at once, so several kills in a short time each get their
        // own display in ExecCardGet.
        m_BonusList.Add( isBonus );
        
        // Ends any stiff time at once by unlocking the shoot and gimmick buttons, hiding the red
        // warning and clearing m_InputInvalid. Otherwise this would wait for the countdown in
        // ExecGame, which does not run during eCardGet.
        if ( m_InputInvalid ) {
            m_UIMng.BulletMng.Button.SetLockShoot( false );
            m_UIGimmickMng.SetEnableButton( true, false );
            m_UIMng.Red.Invisible();
            m_InputInvalid = false;
            m_Btn = false;
        }

        // ギミック関係
        m_UIGimmickMng.ExecGimmick( ( HuntDefine.EStage )m_StageGimmick, cardGetInfo.HuntCardInfo );

        // ExecCardGet substep 0 counts m_Time up from zero and shows the card after 0.5 s.
        m_Time = 0.0f;
        m_Step = EStep.eCardGet;
        m_SubStep = 0;

        // Quest statistics are recorded for every kill, including kills that arrive while an
        // earlier card is still on screen.
        GameMng.Inst.QuestMng.HuntQuestMng.Add_Killed( (int)cardGetInfo.HuntCardInfo.Silhouette );
        GameMng.Inst.QuestMng.HuntQuestMng.Add_Bonus( isBonus, (int)cardGetInfo.HuntCardInfo.Silhouette );
        GameMng.Inst.QuestMng.HuntQuestMng.Add_Break( isBreak, (int)cardGetInfo.HuntCardInfo.Silhouette );
    }

    // ------------------------------
    //  ダメージ
    // ------------------------------
    // 攻撃された
	public void Attack( EShake shake )
    {
        // Attacks arriving during card display, gimmick animation, the boss transition or the
        // result are ignored and lock nothing.
        if ( m_Step != EStep.eGame ) { return; }

        // インプット無効化
        m_InputInvalid = true;

        // メインで入力できないボタンたち
        //--------------------------------------------------------
        // ボタン無効化
        m_UIMng.BulletMng.Button.SetShootBullet( false, true );
        m_UIMng.BulletMng.Button.SetLockShoot( true );
        // ギミックボタン無効化
        m_UIGimmickMng.SetEnableButton( false, true );

        //---------------------------------------------------------
        m_Btn = false;
        
        // eShoot and eStop keep the previous m_InputInvalidTime. After a finished countdown that
        // value is zero or below, so the lock lifts on the next ExecGame frame.
        switch ( shake ){
        case EShake.eDamageS: m_InputInvalidTime = ATTACKED_STIFF_TIME_S; break;
        case EShake.eDamageL: m_InputInvalidTime = ATTACKED_STIFF_TIME_L; break;
        }
        
        m_UIMng.Red.Visible();
        
        // Shake can return early when the UI is locked, but the input lock above is already in
        // place.
        Shake( shake );
        
        GameMng.Inst.QuestMng.HuntQuestMng.Add_Damage();
	}
    
    // HIT表示
    public void HitUI( bool isHit )
    {
        // HIT表示
        if ( isHit ){
            m_UIMng.Hit.Play( UIHit.EDisp.eHit );
        } else {
            m_UIMng.Hit.Play( UIHit.EDisp.eMiss );
            // Only misses are counted as quest statistics here; hits only change the display.
            GameMng.Inst.QuestMng.HuntQuestMng.Add_MissShot();
        }
     
        m_IsHit = isHit;   
    }

    public void Shake( EShake shake )
    {
        // With the UI locked, no preset is set, so the current vibration keeps running.
        if( m_UIMng.Locked ) { return; }
        
        switch ( shake ){
        case EShake.eStop:
            // A zero scale and term stop any running vibration; ExecCardGet uses this after each
            // card.
            m_CameraVibrate.Set( new Vector3( 0.0f, 0.0f, 0.0f ), 0.0f, 0.0f, 0.0f );
            break;
        case EShake.eShoot:
            m_CameraVibrate.Set( new Vector3( -1.0f, 0.0f, 0.0f ), SHAKE_SCALE_SHOOT, SHAKE_TERM_SHOOT, SHAKE_WEEK_RATE_SHOOT );
            break;
        case EShake.eDamageS:
            m_CameraVibrate.Set( new Vector3( 1.0f, 0.0f, 0.0f ), SHAKE_SCALE_DAMAGE_S, SHAKE_TERM_DAMAGE_S, SHAKE_WEEK_RATE_DAMAGE_S );
            break;
        case EShake.eDamageL:
            m_CameraVibrate.Set( new Vector3( 1.0f, 0.0f, 0.0f ), SHAKE_SCALE_DAMAGE_L, SHAKE_TERM_DAMAGE_L, SHAKE_WEEK_RATE_DAMAGE_L );
            break;
        }
    }
    
    public void onDebugStop(){
    }
    
    public void onDebugBullet(){
    }
    
    // ------------------------------
    //  セッター
    // ------------------------------
	protected override void Awake()
    {
		base.Awake();
        // Set in Awake so that the instance is available before any Start runs. OnDestroy clears
        // it.
        SharedInstance = this;
	}
    
    private void Start()
    {
        // True until the eHunt1Complete tutorial revision is done. In that mode enemies stop after
        // the reserved kill, kills lead to eTutorialWait, the hunt ends by the tutorial flag and
        // not the timer, and no server end request is sent.
        m_isFixedGame = !GameMng.Inst.TutorialMng.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete );

        m_Stage = GameMng.Inst.HuntInfo.Stage;
        m_StageGimmick = GameMng.Inst.HuntInfo.StageGimmick;

        m_UIMng.Init();
        // The timer stays stopped through loading and the start sequence.
        m_UIMng.Timer.Stop();

        View_NowLoading.SharedInstance.SetOffset(new Vector3(0, 0, 0));

        // マルチタッチ可能に
        InputMng.Inst.SetMultiTouch( true );

        GameMng.Inst.HuntInfo.IsNotGetCard = false;

        // ハントBGM
        SoundMng.Inst.BGM.Play( SoundDefine.BGM.Hunt );

        // A wide view is used while loading and during the start sequence. GameStart substep 2
        // narrows it to 15 for aiming, and ExecResult restores 45.
        m_MainCamera.fieldOfView = 45.0f;
        m_MainCamera.nearClipPlane = 0.1f;

        // Freezing rotation keeps physics from turning the camera, whose angles are set directly
        // every frame.
        if ( m_MainCamera.GetComponent<Rigidbody>())
        {
            Debug.Log( "m_MainCamera.rigidbody.freezeRotation = true" );
            m_MainCamera.GetComponent<Rigidbody>().freezeRotation = true;
        }

        string mapName = GameMng.Inst.HuntInfo.GetHuntMapModelName();
        // The load is asynchronous. m_Init stays false, so Update does nothing until the callback
        // has built the map and InitOthers has finished.
        ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab( mapName, (mapObj) =>
        {
            // On a failed load the fade-in is triggered and a fatal error state is set. InitOthers
            // is never started, so the scene never leaves the uninitialised state.
            if( mapObj == null ) 
            {
                AppMng.Inst.ManualFadeInAndLoadingL();
                ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
                return;
            }

            // インスタンス生成
            var mapInterior = GameObject.Instantiate( mapObj ) as GameObject;
			
			// An object with this exact name must exist in the scene, because it becomes the
			// parent of the map instance and hosts HuntMapMng.
			GameObject mapBase = GameObject.Find( "MAP_BASE" );
            
            ParentChild.MakeParentChild( mapBase, mapInterior ); // ペアレントして
            mapInterior.transform.localPosition = Vector3.zero;
            ReApplyShaders.ShaderReattachForEditor( mapInterior );

			HuntMapMng mapMng = mapBase.AddComponent<HuntMapMng> ();
			mapMng.Init (m_Stage, mapInterior);

            // Only the local reference is dropped; the instantiated copy lives on under MAP_BASE.
            mapObj = null;
            // 後続処理の呼び出し
            this.StartCoroutine( InitOthers() );
        });
    }

    private IEnumerator InitOthers()
    {
        // Unused assets are released and a collection is forced after the map load and before the
        // other managers allocate.
        yield return Resources.UnloadUnusedAssets();
        System.GC.Collect();

    // 弾管理初期化
    m_BulletMng.UIBulletMng = m_UIMng.BulletMng;
    // UIBulletMng must be assigned before Init.
    m_BulletMng.Init();

    // ギミック関係初期化
    m_UIGimmickMng.Init(m_StageGimmick, m_UIMng);
    // The gimmick UI is initialised first because GimmickMng.Init receives it.
    m_GimmickMng.Init( m_StageGimmick, m_UIGimmickMng, m_GimmickEmitter );

    // エネミー関係初期化
    m_UIDirCursorMng.Init(m_StageGimmick);
    // The emitter receives the camera object as its reference.
    m_EnemyEmitter.Init(m_Stage, m_StageGimmick, m_MainCamera.gameObject);

    // ------------------------------
    //  入力
    // ------------------------------
    // 画面中央
    m_ScreenCentor.x = Screen.width * 0.5f;
    m_ScreenCentor.y = Screen.height * 0.5f;

    // 初期化
    ResetInputScroll();

    // カメラローカル回転
    m_LocalEulerAngles = m_MainCamera.gameObject.transform.localEulerAngles;

    // The delay counted down in GameStart substep 0 before panel touch is enabled.
    m_Time = 1.0f;
    m_IsHit = false;

    // インプット無効化
    m_InputInvalid = false;
    m_InputInvalidTime = 0.0f;

    m_UIMng.DispGameStart(false);

    // クエストの初期化
    //-------------------------------
    GameMng.Inst.QuestMng.HuntQuestMng.HuntInit();
    //-------------------------------

        if (TutorialMng.Inst.IsEnd == false)
        {
            // With the tutorial not yet ended, the step waits on the popup. ProgressTutorial, run
            // as its completion callback, moves on to eStart or eGame.
            m_Step = EStep.eWait;

            TutorialMng.Inst.Hunt.Init();
            EventStage.Create(GameObject.Find("UIHunt/UICamera/Anchor/Panel"));
            StartTutorial();
        }
        else
        {
            m_Step = EStep.eStart;
        }

        //------------------------------
        //  ポーズ
		// BaseObject
        this.gameObject.AddComponent<AndroidHardButton>();

        // Set last, so Update starts dispatching only after every manager above is ready.
        m_Init = true;
    }

    // --------------------------------------------------------------
    // 
    //	void Update()
    //
    // --------------------------------------------------------------
	void Update ()
    {
        if ( m_Init == false ) { return; }
        if( m_UIMng.Locked ) { return; }

		// Checked every frame. The fade-in is requested only while the fade is closed and both the
		// enemy emitter and the gimmick UI report that their initialisation has ended.
		if( m_EnemyEmitter.IsInitEnd && m_UIGimmickMng.IsInitEnd &&
			GraphicsMng.Inst.Fade.IsClose ){
			AppMng.Inst.ManualFadeInAndLoadingL ();
		}

        PSP2KeyInputSetCurrentLayerID( 0 );

        switch ( m_Step ){
        case EStep.eWait:            break;
        
        case EStep.eTutorialWait:    ExecTutorialWait();        break;
        case EStep.eStart:           GameStart();       break;
        case EStep.eGame:            ExecGame();        break;
        case EStep.eCardGet:         ExecCardGet();     break;
        case EStep.eBossDirection:   BossDirection();   break;
        case EStep.eGimmick:         ExecGimmick();     break;
        case EStep.eResult:          ExecResult();      break;
        case EStep.eEnd:             ExecEnd();        break;
        }

        // End checks are skipped while a card is on screen and while LockEndJudge is set.
        if ( !m_UIMng.LockEndJudge && m_Step != EStep.eCardGet ){
            CheckEnd();
        }
    }

    private void OnDestroy()
    {
        SharedInstance = null;
        // Any exception from clearing the model cache is swallowed, so destruction continues.
        try
        {
            ZALDENEXApp.SharedInstance.ModelAssets.ClearMemCache();
        }
        catch( System.Exception )
        {
            // キャッシュバック中にアサートが表示されるのでここで握りつぶしてしまう
            return;
        }
    }

    private void ExecTutorialWait()
    {
        // Runs after each tutorial kill. Unless the kill count equals ATTACKER_INDEX, enemies
        // resume and play continues; at that index a tutorial popup is shown and the step waits.
        if ( TutorialMng.Inst.Hunt.CardGetCount != HuntTutorialMng.ATTACKER_INDEX ){
            m_EnemyEmitter.Resume();
            m_Step = EStep.eGame;
        } else {
            StartTutorial();
            m_Step = EStep.eWait;
        }
    }

    private void ProgressTutorial()
    {
        m_UIMng.Tutorial.Done();
        // GetEndGameStart is set by GameStart substep 2 before it opens a popup. In that case play
        // begins; otherwise the opening sequence runs from eStart.
        if ( m_UIMng.Tutorial.GetEndGameStart() ){
            m_Step = EStep.eGame;
            m_EnemyEmitter.Resume();
            m_UIMng.Timer.Resume();
        } else {
            m_Step = EStep.eStart;
        }
        // Shooting is re-enabled whichever way the tutorial popup was left.
        m_UIMng.BulletMng.Button.SetShootBullet( true, true );
        m_UIMng.Tutorial.Display( false, null );
    }

    private void GameStart()
    {
        m_Time -= AppMng.DeltaTime;

        switch ( m_SubStep ){
        // Counts m_Time down from the 1.0 set in InitOthers, then enables the tap panel and, if
        // required, starts the fever effect.
        case 0:
            m_Time -= AppMng.DeltaTime;
            if ( m_Time <= 0.0f ){
                m_UIMng.PanelTouch.Valid( true );
                m_PanelTouch = false;

		        // With the fever effect started, substep 1 waits for the effect to end and not for
		        // a panel tap.
		        if( GameMng.Inst.HuntInfo.IsURinFirstThree ){
					StartHuntFeverEffect ();
				}

                m_SubStep ++;
            }
            break;

        case 1:
            PSP2KeyInputSetCurrentLayerID( 10 );
			// Without fever, the game starts on a panel tap; with fever, it starts once the
			// effect's callback has set m_HuntFeverEffectEnd.
			if ((!m_HuntFeverEffectStart && m_PanelTouch) || (m_HuntFeverEffectStart && m_HuntFeverEffectEnd)) {
                // レティクル表示
                GameMng.Inst.SetPause(false);
                // Shooting stays disabled while the game-start animation plays; substep 2 or
                // ProgressTutorial re-enables it.
                m_UIMng.BulletMng.Button.SetShootBullet( false, true );

                //-------------
                m_UIMng.GameStart.Play();
                m_UIMng.PanelTouch.Valid( false );

                // GCを呼んで落ち着かせる.
                System.GC.Collect();

                m_SubStep ++;
            }
            break;
        
        case 2:
            // アニメーション中はボタン無効
            if ( !m_UIMng.GameStart.IsPlaying() ){
                // Narrows the view for aiming once the start animation has finished.
                m_MainCamera.fieldOfView = 15.0f;
                m_MainCamera.nearClipPlane = 0.3f;
                m_UIMng.DispGameStart( true );
                // ギミックボタンを表示して
                m_UIGimmickMng.SetDisp( true, true );
                // ギミック方向カーソル停止
                m_UIDirCursorMng.Invalid();
                // SE
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2000, false, false);
                
                // The flag set here makes ProgressTutorial go straight to eGame after the popup
                // closes.
                if ( !TutorialMng.Inst.IsEnd ){
                    m_UIMng.Tutorial.SetEndGameStart();
                    m_Step = EStep.eWait;
                    m_SubStep = 0;
                    StartTutorial();	// may end at once (no popup pages) and resume the game
                } else {
                    m_UIMng.BulletMng.Button.SetShootBullet( true, true );
                    m_Step = EStep.eGame;
                    m_SubStep = 0;
                }
            }
            break;
        }
    }

    private void StartTutorial()
    {
        m_UIMng.Timer.Stop();
        m_UIMng.BulletMng.Button.SetShootBullet( false, true );
        m_UIMng.Tutorial.Display( true, new System.Action( ProgressTutorial) );
    }

	private void StartHuntFeverEffect()
    {
		m_HuntFeverEffectStart = true;
        m_HuntFeverEffectEnd   = false;
        var effect    = HuntFeverEffect.Open( this.m_UiCamera );
        // The callback reports the effect as shown. If the fever then reports completion, the end
        // flag is set only in the server response callback, whatever its result; otherwise it is
        // set at once.
        effect.setDidEnd( ()=>
        {
            // フィーバー演出を見せた: サーバーが演出を求めていたら済みを伝えてから始める
            HuntStageInfo info = GameMng.Inst.HuntInfo.StartHuntInfo;
            if( info != null && info.Fever != null ) {
                info.Fever.DidEffect();
                if( info.Fever.IsEffectComplete() ) {
                    ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntfeverEffect( info.HuntID, ok => m_HuntFeverEffectEnd = true );
                    return;
                }
            }
            m_HuntFeverEffectEnd = true;
        });
	}

    private void ExecGame()
    {
        // Camera input is read and applied before bullets, gimmick and cursor are updated. The
        // vibration is advanced afterwards, so its new offset is applied on the next frame.
        GetInputScroll();
        m_UIMng.BulletMng.Exec();
        m_BulletMng.Exec();
        
        if ( m_GimmickGet ){
            m_GimmickMng.Exec();
        }
        
        // 方向カーソルのリサイズ
        m_UIDirCursorMng.Exec();

        m_CameraVibrate.Update();
        
        // The stiff countdown runs only here, so it pauses during every non-game step.
        CheckInputInvalid();
    }

    private void ExecCardGet()
    {
        switch ( m_SubStep ){
        case 0:
            m_Time += AppMng.DeltaTime;
            // Half a second after the kill, the head of the queue is confirmed into
            // m_GetHuntCardInfoList and its display starts; the queue entry itself stays until
            // substep 1 finishes.
            if ( m_Time >= 0.5f ){
                // 一時保存していたカード情報を格納
                m_GetHuntCardInfoList.Add( ( HuntCardGetInfo )m_TackHuntCardInfoList[0] );

                // カード獲得表示開始
                HuntCardInfo huntCardInfo = ( ( HuntCardGetInfo )m_TackHuntCardInfoList[0] ).HuntCardInfo;

                // 新種発見判定
                bool isNew = GameMng.Inst.HuntInfo.GetHuntStageInfo().CheckNewCard( huntCardInfo.CardTemplateID );

                // 装備
                bool isEquipped = huntCardInfo.IsEquipped;

                // Rank and the new-species and equipped flags change how the card-get UI plays.
                m_UIMng.CardGet.Play( huntCardInfo.BaseCardID, (int)huntCardInfo.Rank, isNew, isEquipped );
                m_SubStep = 1;
            }
            break;
        
        case 1:
            PSP2KeyInputSetCurrentLayerID( 10 );
            // アニメーション中は進まない
            if ( !m_UIMng.CardGet.IsEnd() ) { break; }

            // A full collection is forced after each card display, before play resumes.
            System.GC.Collect( 2 );

            // With m_Boss set, the card display leads straight to the result.
            if (m_Boss){
                SetResult();
            } else {

                // A bonus card adds 10 seconds and clears the time-up display.
                if ((bool)m_BonusList[0])
                {
                    m_UIMng.Timer.Add(10.0f);
                    m_UIMng.TimeIsUp(false);
                    m_UIMng.Hit.Play(UIHit.EDisp.e10SecUp);
                }
                HuntCardInfo huntCardInfo = ( ( HuntCardGetInfo )m_TackHuntCardInfoList[0] ).HuntCardInfo;

                // The head is removed from both parallel lists together so that the indices stay
                // paired.
                m_TackHuntCardInfoList.RemoveAt( 0 );
                m_BonusList.RemoveAt(0);
                // おまけカメラシェイク解除
                Shake( EShake.eStop );

                // When more cards are queued, the next one starts at once if the card UI is
                // waiting; otherwise substep 2 waits for it.
                if (m_TackHuntCardInfoList.Count > 0){
                    if ( m_UIMng.CardGet.IsWait() ) {
                    m_SubStep = 0;
                    } else {
                        m_SubStep = 2;
                    }
                    m_Step = EStep.eCardGet;
                } else {
                    // タイマー再開
                    m_UIMng.Timer.Resume();
                    // エネミーカウント再開
                    m_UIMng.EnemyCount.SetUpdate( true );

                    // ボタン有効化
                    m_UIMng.BulletMng.Button.SetShootBullet( !m_BulletMng.IsLoading(), true );

                    //-------------------------------------
                    m_Step = EStep.eGame;
                    m_SubStep = 0;

                    // In the tutorial, eTutorialWait replaces eGame, so ExecTutorialWait decides
                    // whether play continues.
                    if ( m_isFixedGame ){
                        TutorialMng.Inst.Hunt.AddHuntCount();

                        m_Step = EStep.eTutorialWait;
                        m_SubStep = 0;
                    }

                    // The casino play runs only after the last queued card, with that card's info.
                    if(m_StageGimmick == 2){
                        m_UIGimmickMng.Casino.Play(huntCardInfo);
                    }

                    GameMng.Inst.SetPause( false );
                }

                // MetroEx plays after every card, including cards that still have others queued
                // after them.
                if(m_StageGimmick == 6){
                    m_UIGimmickMng.MetroEx.Play(huntCardInfo);
                    m_UIGimmickMng.MetroEx.Button.SetGrenadeButton ( true, false);
                }
            }
            break;
        
        case 2:
            // Waits until any MetroEx effect has finished and the card UI is ready before the next
            // queued card is shown.
            if( m_UIGimmickMng.MetroEx != null && m_UIGimmickMng.MetroEx.IsPlayEffect ) { return; }
            if ( m_UIMng.CardGet.IsWait() ) {
                m_Step = EStep.eCardGet;
                m_SubStep = 0;
            } 
            break;
        }
    }
    
    private void BossDirection(){
        switch ( m_SubStep ){
        case 0:
            // Waits for the black fade-out started by SetBossDirection, then clears enemies, the
            // active gimmick and any leftover icon behind the black screen.
            if ( !m_UIMng.Black.IsFade() ){
                // エネミーストップ
                m_EnemyEmitter.Stop();
                
                // 雑魚敵撃破
                m_EnemyEmitter.DeleteEnemyAll();
                
                // ギミック撃破
                m_GimmickMng.EndGimmick();

                // ギミック取得しようとして一瞬出現したまま残っているアイコン削除
                DeleteGimmickIcon();

                // Holds the black screen for one second, counted with Time.deltaTime.
                m_Time = 1.0f;
                m_SubStep = 1;
            }
            break;
        
        case 1:
            m_Time -= Time.deltaTime;
            if ( m_Time < 0.0f ){
                Vector3 bossPos = Vector3.zero;
                // The boss is created at the world origin and the camera is turned to face it.
                m_EnemyEmitter.CreateBoss( HuntDefine.EBoss.eCreature, bossPos );

                // カメラの向きを戻しても良いくらいに、基盤しかないのであえて向く
                m_MainCamera.gameObject.transform.LookAt( bossPos );

                ResetInputScroll();

                // 操作不能対策
                m_LocalEulerAngles = m_MainCamera.gameObject.transform.eulerAngles;
				m_AddRotX = 0.0f;
				m_AddRotY = 0.0f;
			    Input.ResetInputAxes();
			    rotationY = -m_MainCamera.gameObject.transform.eulerAngles.x;
                rotationX = m_MainCamera.gameObject.transform.eulerAngles.y;

                // A running gimmick is ended and shooting re-enabled before the fade-in.
                if ( m_GimmickGet )
                {
                    m_UIMng.BulletMng.Button.SetShootBullet( true, true );

                    //------------------------
                    EndGimmick();
                }
                
                //------------------------
                m_UIMng.Timer.Reset();

                // Substep 2 waits for this fade-in, then resumes the timer and shows the boss
                // appearance text.
                m_UIMng.Black.FadeIn();
                m_SubStep = 2;
            }
            break;

        case 2:
            if ( !m_UIMng.Black.IsFade() ){
                m_BulletMng.SetReloadingDisp( true );
                m_UIMng.Timer.Resume();

                m_UIMng.BossAppTxt.Disp();

                m_Step = EStep.eGame;
            }
            break;
        }
    }
    
    private void ExecGimmick(){
        switch ( m_SubStep ){
        case 0:
            // The animation is started once; substep 1 polls until it has finished.
            m_UIGimmickMng.PlayAnim();
            m_SubStep ++;
            break;
        case 1:
            if ( !m_UIGimmickMng.IsPlaying() ){
                // エネミーカウント再開
                m_UIMng.EnemyCount.SetUpdate( true );

                m_Step = EStep.eGame;
                m_SubStep = 0;
            }
            break;
        }
    }

    private void ExecResult(){
        switch ( m_SubStep ){
        case 0:
            // Counts down RESULT_WAIT_TIME from SetResult while the black screen and the time-up
            // display show, then tears down enemies, gimmicks and UI.
            m_Time -= AppMng.DeltaTime;
            if ( m_Time <= 0.0f ){
                // パネル無効
                m_PanelTouch = false;

                // エネミー消去
                m_EnemyEmitter.DeleteEnemyAll();
                
                // エネミー停止
                m_EnemyEmitter.Stop();
                
                // ポーズ解除
				GameMng.Inst.SetPause ( false );
                
                // タイマー消す
                m_UIMng.TimeIsUp( false );
                
                // Black解除
                m_UIMng.Black.Disp( false );
                
                // ギミック方向カーソル
                m_UIDirCursorMng.Invalid();
                
                // ギミックボタンを非表示にして
                m_UIGimmickMng.InVisible();
                m_UIGimmickMng.SetDisp( false, false );
                
                // ギミック撃破
                m_GimmickMng.EndGimmick();

                m_UIMng.DispGameEnd();
                
                // カメラ初期状態から始まるように
                m_MainCamera.fieldOfView = 45.0f;
                // The camera is reset to its initial position and angles so that the result view
                // starts from a known pose.
                m_MainCamera.gameObject.transform.localPosition = Vector3.zero;
                m_MainCamera.gameObject.transform.localEulerAngles = Vector3.zero;
					
                m_UIMng.HuntResult.Play();
                
                m_SubStep ++;
            }
            break;
        
        case 1:
            if ( !m_UIMng.HuntResult.IsPlaying() ){
                // A fresh pause of RESULT_WAIT_TIME follows the result animation before the hunt
                // is closed.
                m_Time = RESULT_WAIT_TIME;
                m_SubStep ++;
            }
            break;
        
        case 2:
            m_Time -= AppMng.DeltaTime;
            if ( m_Time <= 0.0f ){
                m_SubStep ++;
            }
            break;
        
        case 3:
            // チュートリアルの時はここで終了
            if ( m_isFixedGame ){
				ZALDENEXApp.SharedInstance.ModelAssets.ClearAll();
				m_Step = EStep.eEnd;
                return;
            }
            
            // カードを全く取っていない場合のため更新
            if ( m_GetHuntCardInfoList.Count == 0 ){
                GameMng.Inst.HuntInfo.IsNotGetCard = true;
                HuntCardInfo huntCardInfo = GameMng.Inst.HuntInfo.GetCharityHuntCardInfo();
                
                m_GetHuntCardInfoList.Add( new HuntCardGetInfo( huntCardInfo, HuntDefine.EResType.eCharity, 1 ) );
            }

            // RequestHuntEnd sets eWait before it returns, so this substep runs only once; the
            // response callback chooses the next step.
            RequestHuntEnd();
            break;
        }
    }
    
    private void ExecEnd(){
        if ( !m_isFixedGame ){
            // The tutorial hunt has no card results to hand over.
            GetNewCard();
        }
        
        InputMng.Inst.SetMultiTouch( false );

        // The callback passed here requests the eHuntResult scene.
        SaveAtlasLoader( PrefabRoot.UIHuntResultBG, () => {
            AppMng.Inst.SetNextScene( Define.EScene.eHuntResult, MIN_SCALE, 0.1f, MIN_SCALE );
        });

        View_NowLoading.SharedInstance.ResetOffset();
        // eWait keeps ExecEnd from running again while the scene change is pending.
        m_Step = EStep.eWait;
    }

    // ------------------------------
    //  ロジック関係
    // ------------------------------
    // 発射
	private void Shoot()
    {
        // 弾発射
        // ボタン非同期状態の考慮含む
        if ( !m_GimmickGet && m_BulletMng.UseBullet( m_IsDebugBullet ) ){
            bool isShake = true;
            ThrowBase.EType throwType = ThrowBase.EType.eThrow;

            // With the aim ray on a target, the collider kind selects the hit handler. A miss
            // instead spawns a visible bullet and records a miss through HitUI.
            if ( m_UIMng.Target.IsTarget )
            {
                switch ( m_UIMng.Target.HitColi ){
                case HuntDefine.EHitColi.eEnemy:
                    HEnemyColi enemyColi = m_UIMng.Target.HitInfo.collider.GetComponent<HEnemyColi>();
                    if ( enemyColi != null ){
                        // ヒット計算
                        enemyColi.HitCalc( enemyColi.GetComponent<Collider>(), m_UIMng.Target.HitInfo.point );
                    }
                    break;
                case HuntDefine.EHitColi.eGimmick:
                    GimmickBase gimmickBase = m_UIMng.Target.HitInfo.collider.GetComponent<GimmickBase>();
                    if (gimmickBase != null){
                        gimmickBase.HitCalc();
                        // A gimmick can suppress both the shoot shake and the reload action.
                        isShake = gimmickBase.IsShake;
                    }
                    break;
                // おまけ
                case HuntDefine.EHitColi.eThrow:
                    ThrowBase throwBase = m_UIMng.Target.HitInfo.collider.GetComponent<ThrowBase>();
                    if (throwBase != null){
                        throwBase.HitCalc( m_UIMng.Target.HitInfo.point );
                        // Hitting a ball-type thrown object switches the shot sound below.
                        throwType = throwBase.Type;
                    }
                    break;
                }
            } else {
                m_BulletMng.CreateBullet();
                HitUI( false );
            }

            if (isShake){
                // カメラシェイク
                Shake(EShake.eShoot);
                m_BulletMng.ReloadAction();
            }

            if ( throwType == ThrowBase.EType.eBall ){
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2024, false, false);
            } else {
                SoundMng.Inst.SE.Play(SoundDefine.SE.SND2001, false, false);
            }
        }
	}
    
    // フレームギミック発射
    private void ShootFlame()
    {
        // 着地しているなら
        if ( m_GimmickGet ){
            // 攻撃開始
            m_GimmickMng.StartGimmick();
        }
    }

    // ハント結果送信処理
    private void GetNewCard(){
        //--- SendHuntInfoという形で獲得情報残して、リザルト正常化 ---
        GameMng.Inst.HuntInfo.NewCardNum = GameMng.Inst.HuntInfo.GetAddCardNum();
        
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        for (int i = 0; i < m_GetHuntCardInfoList.Count; i++) {
            list.Add( ( ( HuntCardGetInfo )m_GetHuntCardInfoList[i] ).HuntCardInfo );
        }

        //--- ハントカードリストに保存 ---
        GameMng.Inst.HuntInfo.HoldGainHuntCardInfoList( m_GetHuntCardInfoList );

        // 初期化
        m_GetHuntCardInfoList = new System.Collections.ArrayList();
        list = new System.Collections.ArrayList();
    }

    // ボタン判定
    private bool CheckBntHit( Vector2 pos )
	{
        // Casts a ray from the UI camera. Physics.Raycast fills hit with the nearest collider, or
        // leaves collider null when nothing is hit. Only objects tagged UIButton count.
        Ray ray = m_UIMng.UICamera.ScreenPointToRay( pos );
        
        RaycastHit hit;
        Physics.Raycast( ray, out hit, UI_BTN_RAY_DIST );
        
        if ( hit.collider != null && hit.collider.tag.Equals("UIButton") ){
            return true;
        }

        return false;
    }
    
    private void CheckInputInvalid(){
        if ( m_InputInvalid ){
            m_InputInvalidTime -= Time.deltaTime;
            // When the stiff time runs out, shooting is unlocked, re-enabled unless a reload is in
            // progress, and the gimmick buttons return.
            if ( m_InputInvalidTime <= 0.0f ){
                // ショットボタンを有効に
                m_UIMng.BulletMng.Button.SetLockShoot( false );
                m_UIMng.BulletMng.Button.SetShootBullet(!m_BulletMng.IsLoading(), true );

                // ギミックボタン有効化
                m_UIGimmickMng.SetEnableButton( true, false );

                // インプット有効
                m_InputInvalid = false;

                m_UIMng.Red.Invisible();
            }
        }
    }

    private void CheckEnd()
    {
        if( m_EndHunt ) { return; }
        // チュートリアルの時はここで終了
        if ( m_isFixedGame ){
            // The tutorial hunt ends when the tutorial manager reports its hunt end. The timer is
            // blanked and the popup closed before the result starts.
            if ( TutorialMng.Inst.Hunt.IsEndHunt ){
                TutorialMng.Inst.Hunt.Init();
                m_UIMng.EnemyCount.SetUpdate( true );
                
                //--- UI初期化 ---
                m_UIMng.Timer.Display( "00", "000" );
                m_UIMng.Tutorial.Display( false, null );
                m_UIMng.Tutorial.Invalid();

                SetResult();
            }
            return;
        }
        
        // A normal hunt ends when the UI timer reports its end.
        if( m_UIMng.Timer.IsEnd( ( m_Step == EStep.eCardGet ) ) ){
            SetResult();
        }
    }

    /// <summary>
    /// Pauses the game, shows time-up over a black screen, enables panel touch and stops the enemy
    /// count; ExecResult then waits RESULT_WAIT_TIME before tearing down.
    /// </summary>
    private void SetResult(){
        // ハント終了
        m_EndHunt = true;

        SoundMng.Inst.SE.StopAll();
        SoundMng.Inst.JINGLE.Play( SoundDefine.JINGLE.SND0003 );

		// リザルト中はポーズ入れとく
		GameMng.Inst.SetPause ( true );
        
        // ゲーム終了表示
        m_UIMng.TimeIsUp( true );
        
        // エイム外観しているので無効化
        m_UIMng.Red.Invalid();
        
        // Black表示
        m_UIMng.Black.Disp( true );

        // タッチを有効化しておいて
        m_UIMng.PanelTouch.Valid( true );

        // エネミーカウント非表示
        m_UIMng.EnemyCount.SetUpdate( false );
        
        // リザルトへ
        m_Time = RESULT_WAIT_TIME;
        m_SubStep = 0;
        m_Step = EStep.eResult;
    }

    /// ボス戦へ
    private void SetBossDirection()
    {
        // リロードカウント停止
        m_BulletMng.SetReloadingDisp( true );
        
        // エイム外観しているので無効化
        m_UIMng.Red.Invisible();
                
        // タイマー停止
        m_UIMng.Timer.Stop();
        
        // ブラックアウト
        m_UIMng.Black.FadeOut();

        // BossDirection substep 0 waits for the fade-out started above before it clears the field.
        m_SubStep = 0;
        m_Step = EStep.eBossDirection;
    }

    // ------------------------------
    //  その他
    // ------------------------------
    // ギミック出現判定
    private bool IsGimmickAppear(){
        // The server parameter is a percentage. Example: 25 gives 0.25, so each SetGimmick call
        // that reaches this check spawns an icon with a 25% chance.
        if ( DEBUG_FLAME_POP_FLAG ){
            if ( Random.value < DEBUG_FLAME_POP_RATIO ){
                return true;
            }
        } else {
            //-------------------------------------
            float param = GameMng.Inst.HuntInfo.GetGimmickParam( 0 );
            float value = param / 100.0f;

            if ( Random.value < value ){
                return true;
            }
            //-------------------------------------
        }
        
        return false;
    }
    
    // ギミックアイコン削除
    private void DeleteGimmickIcon(){
        if ( m_GimmickIcon.gameObject != null ){
            Destroy( m_GimmickIcon.gameObject );
        }
    }

    private void RequestHuntEnd()
    {
        // Statistics, the casino and lot lists and the hunt time are gathered once, so a retry or
        // a HuntControl resend uses the same values.
        SendHuntInfo huntInfo = GameMng.Inst.QuestMng.HuntQuestMng.GetSendInfo();//ハント統計情報
        int[] casinoDrumList = GameMng.Inst.QuestMng.HuntQuestMng.GetCasinoDrumIndexList();//カジノリスト
        int huntTime = m_UIMng.Timer.GetHuntTime();//ハント時間
        int[] lotList = GameMng.Inst.QuestMng.HuntQuestMng.GetLotIndexList();

        ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntEnd( m_Stage, m_GetHuntCardInfoList, huntInfo, casinoDrumList, huntTime, lotList, ( success, type ) =>
        {

            switch (type)
            {
                // On an app-update error, all end data is passed to HuntControl.Create before the
                // reboot.
                case ZALDENEXNetAPIHunt.EErrType.eAppUpdate:
                    HuntControl.Create(true, m_Stage, m_GetHuntCardInfoList, huntInfo, casinoDrumList, huntTime, lotList);
                    ZALDENEXApp.SharedInstance.Reboot();
                    break;
                case ZALDENEXNetAPIHunt.EErrType.eMemCache:
                    // Without m_IsRetry set, the app reboots at once; with it set, a system dialog
                    // is shown and the reboot happens when OK is pressed.
                    if (!m_IsRetry)
                    {
                        ZALDENEXApp.SharedInstance.Reboot();
                    }
                    else
                    {
                        var dialog = Dialog_SystemOk.Open("SYSTEM_SAVE_BACK", true, true, true);
                        dialog.DidOk += () =>
                        {
                            dialog.Dispose();
                            ZALDENEXApp.SharedInstance.Reboot();
                        };
                        m_Step = EStep.eWait;
                    }
                    break;
                default:
                    // On success the step moves to eEnd. On failure the retry check resends on
                    // confirmation; otherwise the step stays eWait.
                    if (success)
                    {
                        // ハント終了
                        SmartBeat.SmartBeat.addExtraData("During Hunt", "False");
                        // An extra crash-report value marks that the hunt is no longer in
                        // progress.
                        m_Step = EStep.eEnd;
                    }
                    else
                    {
                        // 通信リトライ確認
                        ZALDENEXApp.SharedInstance.ConnectRetryCheck((success2) =>
                        {
                            if (success2)
                            {
                                if (type == ZALDENEXNetAPIHunt.EErrType.eMemCache && !m_IsRetry)
                                {
                                    m_IsRetry = true;
                                }
                                // もう一度飛行
                                RequestHuntEnd();
                            }
                        });
                    }
                    break;
           }
        });

        // 裏で通信してる間に次のシーンロードすると怒られる挙動のため、コールバックくるまで止める
        m_Step = EStep.eWait;
    }

    // ----------------------------------------------
    //  インプット
    // ----------------------------------------------
    private enum InputMode
    {
        Smartphone,
        PSP2,
    };

    // レイヤー変更した際に必ず設定して楽
    private void PSP2KeyInputSetCurrentLayerID( int layerID )
    {
    }
    
    private void BtnShootMouseOver()
    {
        // Only marks the shoot button as held; the shot fires on release in BtnShootMouseOut.
        m_Btn = true;
    }

    private void BtnShootMouseOut()
    {
        if ( m_EndHunt ) { return; }
        
        // ボスを撃破できる場合（EventStage中）は処理を飛ばす
        if ( m_UIGimmickMng.BallPark != null )
        {
            // While the BallPark extra innings or its effect play, a release is ignored and m_Btn
            // stays true.
            if ( m_UIGimmickMng.BallPark.IsPlayExtraInnings() || m_UIGimmickMng.BallPark.IsPlayEffect() )
            {
                return;
            }
        }

        m_Btn = false;
        Shoot();
    }
    
    private void BtnFlameMouseOver()
    {
        if ( m_EndHunt ) { return; }
        // Unlike the shoot button, the flame gimmick fires on press.
        m_Btn = true;
        ShootFlame();
    }

    private void BtnFlameMouseOut()
    {
        m_Btn = false;
    }
    
    public void BtnPanelTouch()
    {
        // Public entry point through which the tap panel reports a touch to GameStart.
        m_PanelTouch = true;
    }
    
    // ----------------------------------------------
    private void ResetInputScroll()
    {
        // Clears the touch drag log and average and resets m_scrollPSP2. The tracked finger and
        // the ring write index are left unchanged.
        ResetTouchInputScroll();
        m_scrollPSP2.Reset();
    }
    
    // ----------------------------------------------
    private void ResetTouchInputScroll()
    {
        for ( int i = 0; i < MOVE_VALUE_LOG_NUM; i++ ){
            m_MoveValueLog[i] = Vector2.zero;
        }
        m_MoveValueAverage = Vector2.zero;
    }
    
    // ----------------------------------------------
    private void GetInputScroll()
    {
        // The touch delta is computed first and then applied, so the camera follows the same
        // frame's input.
        GetScrollFromInputTouch();
        ApplyToCamera();
    }

    // ----------------------------------------------
    private void GetScrollFromInputTouch()
    {
        // During stiff time the tracked finger is dropped every frame. The else branch may pick a
        // finger up again, but it never adds deltas, so the camera only coasts to a stop.
        if ( m_InputInvalid ) { m_FingerId = -1; }

        if ( m_FingerId != -1 ){
            bool isTouchEnd = false;
            if ( Input.touchCount > 0 ){
                bool isOK = false;

                int getIndex = 0;
                // Finds the tracked finger's touch by its fingerId, because touch indices can
                // change from frame to frame.
                for ( int i = 0; i < Input.touchCount; i++ ){
                    Touch touch = Input.GetTouch( i );
                    getIndex = i;
                    if ( m_FingerId == touch.fingerId ){
                        isOK = true;
                        break;
                    }
                }

                // BtnShootとかにかぶっていたらお預けプレイ
                if ( isOK && Input.touchCount == 1 && m_Btn == true )
                {
                    isOK = false;
                }

                if ( isOK )
                {
                    Touch touch = Input.GetTouch( getIndex );

                    // On Ended or Canceled the final position is still taken and isTouchEnd keeps
                    // this last delta. The finger is dropped on the next frame, when its id is no
                    // longer found.
                    switch ( touch.phase ){
                    case TouchPhase.Ended:
                    case TouchPhase.Canceled:
                        isTouchEnd = true;

                        m_PrePos = m_CurrPos;
                        m_CurrPos = touch.position;
                        break;

                    default:
                        m_PrePos = m_CurrPos;
                        m_CurrPos = touch.position;
                        break;
                    }
                }
                else
                {
                    m_FingerId = -1;
                }
            }
            else
            {
                m_FingerId = -1;
            }

            if ( m_FingerId != -1 || isTouchEnd ){
                // Delta is previous minus current. Example: a drag from x=100 to x=120 gives -20,
                // which times 0.3 logs -6.
                m_MoveValue = m_PrePos - m_CurrPos;
                if ( m_MoveValue.magnitude > VALID_MOVE_VALUE ){
                    m_MoveValue = Vector2.zero;
                }

                m_MoveValue *= MIN_SCALE;
            } else {
                m_MoveValue = Vector2.zero;
            }

            // ログ保存
            m_MoveValueLog[m_MoveValueLogCount] = m_MoveValue;
            m_MoveValueLogCount++;
            m_MoveValueLogCount %= MOVE_VALUE_LOG_NUM;

            // 平均出して
            m_MoveValueAverage = Vector2.zero;
            // The average runs over all six slots, zeros included. Example: one logged -6 among
            // five zeros gives -1, so m_AddRotX becomes 0.15 times the UI scale.
            for ( int i = 0; i < MOVE_VALUE_LOG_NUM; i++ ){
                m_MoveValueAverage += m_MoveValueLog[i];
            }

            m_MoveValueAverage.x /= (float)MOVE_VALUE_LOG_NUM;
            m_MoveValueAverage.y /= (float)MOVE_VALUE_LOG_NUM;

        } else {
            // With no finger tracked, the first touch not on a UI button starts tracking. Its log
            // is zeroed so that an older drag does not carry over.
            for ( int touchIndex = 0; touchIndex < Input.touchCount; touchIndex++ ){
                Touch touch = Input.GetTouch( touchIndex );

                // ボタンの当たり判定を取って、カメラ判定を無効に
                if ( CheckBntHit( touch.position ) ) { continue; }

                switch ( touch.phase ){
                case TouchPhase.Began:
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    m_CurrPos = touch.position;
                    m_PrePos = touch.position;
                    m_FingerId = touch.fingerId;
                    for ( int i = 0; i < MOVE_VALUE_LOG_NUM; i++ ){
                        m_MoveValueLog[i] = Vector2.zero;
                    }
                    break;
                }

                if ( m_FingerId != -1 ){ break; }
            }

            // While no finger is tracked, the average decays to 90% each frame, so the camera
            // coasts. Example: 10, then 9, then 8.1.
            m_MoveValueAverage.Scale( new Vector2( MOVE_ATTENUATION_RATE, MOVE_ATTENUATION_RATE ) );
        }

        // Converts the averaged screen drag into per-frame rotation in degrees, scaled by the UI
        // aspect factor.
        m_AddRotX = -m_MoveValueAverage.x * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();	// リアル移動量 = スクリーン移動量 / 解像度；
        m_AddRotY = -m_MoveValueAverage.y * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
    }

    private void GetScrollFromInputPSP2()
    {
    }



    // ----------------------------------------------
    private void ApplyToCamera()
    {
        // The reverse scope setting inverts both yaw and pitch input.
        if( ZALDENEXApp.SharedInstance.LocalData.Config.Scope == GameDefine.EConfigScope.eReverse ){
            // Yaw is the previous frame's yaw plus this frame's delta, so it accumulates through
            // m_LocalEulerAngles. Pitch accumulates in rotationY.
            rotationX = m_LocalEulerAngles.y - m_AddRotX; 
            rotationY -= m_AddRotY;
        } else {
            rotationX = m_LocalEulerAngles.y + m_AddRotX;
            rotationY += m_AddRotY;
        }
        rotationY = Mathf.Clamp(rotationY, MINIMUM_Y, MAXIMUM_Y);
        // Pitch is stored negated in the X angle, so positive rotationY tilts the camera up.
        m_LocalEulerAngles = new Vector3(-rotationY, rotationX, 0);
        
        // シェイク
        m_MainCamera.gameObject.transform.localEulerAngles = m_LocalEulerAngles + m_CameraVibrate.Shake;
    }
    
    /// <summary>
    /// Reset together with the touch scroll in ResetInputScroll.
    /// </summary>
    private readonly ZALDENEX.Hunt.InputScrollForHunt m_scrollPSP2 = new ZALDENEX.Hunt.InputScrollForHunt();
}
