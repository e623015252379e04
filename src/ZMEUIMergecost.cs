/*
 * Shows the player's money and the estimated cost of a merge or rebirth, and animates a progress
 * bar toward the estimated result. Init must run first: it links the named labels and sprites,
 * caches the scene and the panel's base position, and sets m_Init, without which Update does
 * nothing. SetDisplay then picks the mode, clears the animation state and places the panel. Each
 * frame Update takes the deck from the scene, runs that mode's estimate, refreshes the labels and
 * the bar, and then SetOKButton enables the buttons. Button handlers pass the press on to the
 * scene callback for the current mode.
 */
using UnityEngine;

/// <summary>
/// 合成情報UI
/// </summary>
public class ZMEUIMergecost : MCView
{
	/// <summary>
	/// プログレスバースピード
	/// </summary>
	private const float progressBarSpeed = 200f;

	/// <summary>
	/// 犠牲先のオブジェクトの高さ
	/// </summary>
	private const float cfScrificeHeight = 4f;

	/// <summary>
	/// 合成プログレスバー
	/// </summary>
	[SerializeField]
	private UISlider			m_MergeSlider = null;

	/// <summary>
	/// 再誕プログレスバー
	/// </summary>
	[SerializeField]
	private UISlider			m_ReDeathSlider = null;

	/// <summary>
	/// 合成UIオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject			m_Merge = null;

	/// <summary>
	/// 再誕UIオブジェクト
	/// </summary>
	[SerializeField]
	private GameObject			m_ReDeath = null;

	/// <summary>
	/// 選択決定ボタン
	/// </summary>
	[SerializeField]
	private UIButton			m_SelectBtn = null;
	
	/// <summary>
	/// ミックス決定ボタン
	/// </summary>
	[SerializeField]
	private UIButton			m_ExecBtn = null;
	
	/// <summary>
	/// 初期化フラグ
	/// </summary>
	private bool				m_Init = false;
    
	/// <summary>
	/// 所持金額
	/// </summary>
	private int					m_PocketMoney = 0;

	/// <summary>
	/// 合計合成費
	/// </summary>
	private int					m_TtlMergeMoney = 0;

	/// <summary>
	/// シーンへの参照
	/// </summary>
	private SceneZombieMergeEmpower m_Scene = null;

	/// <summary>
	/// 合成種別
	/// </summary>
	private ZombieMergeDefine.EType	m_Type = ZombieMergeDefine.EType.eMerge;

	/// <summary>
	/// バーの初期位置
	/// </summary>
	private Vector3			m_BasePos = new Vector3();

	/// <summary>
	/// 合計再誕費
	/// </summary>
	private int				m_TtlReDeathMoney = 0;
	
	/// <summary>
	/// 合計レベル
	/// </summary>
	private int				m_TtlLevel = 0;
	
	/// <summary>
	/// 合計経験値
	/// </summary>
	private int				m_TtlExp = 0;
	
	/// <summary>
	/// 合計ポイント
	/// </summary>
	private float			m_TtlPoint = 0f;

	/// <summary>
	/// 合計再誕倍率
	/// </summary>
	private float			m_TtlReDeathRatio = 0f;

	/// <summary>
	/// 経験値目標値
	/// </summary>
	private int				m_ExpDistnation = 0;

	/// <summary>
	/// レベル目標値
	/// </summary>
	private int				m_LevelDistnation = 0;

	/// <summary>
	/// 表示レベル
	/// </summary>
	private int				m_DispedLevel = 0;

	/// <summary>
	/// 時間差分
	/// </summary>
	private float			m_TimeDelay = 0f;

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		// 各UIオブジェクトをリンク
		this.InitInternalLabel( false );
		// Labels and Sprites are looked up by name from here on, so these two calls must come
		// before any text or sprite is set.
		this.InitInternalSprite();

		// ラベルテキストを初期化
		this.Labels[ "Num_Money" ].text = "0";
		this.Labels[ "Num_Cost" ].text = "0";

		// 初期化
		this.m_Scene = GameMng.Inst.ThisScene<SceneZombieMergeEmpower>();
		// The panel's starting position is stored so SetDisplay can move the panel back to it
		// after raising it for the sacrifice card.
		this.m_BasePos = this.transform.localPosition;

		// 合成プログレスバーを初期化
		if( this.m_MergeSlider != null )
		{
			this.m_MergeSlider.sliderValue = 0.0f;
		}


		// 再誕プログレスバーを初期化
		if( this.m_ReDeathSlider != null )
		{
			this.m_ReDeathSlider.sliderValue = 0.0f;
		}

		// 基準テキストは非表示
		this.Sprites["Text_Mergcost_N"].gameObject.SetActive(false);
		// Neither cost caption is shown until SetDisplay picks a mode.
		this.Sprites["Text_Redeathcost_N"].gameObject.SetActive(false);

		// デフォルトは合成
		this.m_Type = ZombieMergeDefine.EType.eMerge;

		// 初期化完了
		m_Init = true;
	}


	/// <summary>
	/// 表示非表示を設定する
	/// </summary>
	/// <param name='isDisp'>
	/// 表示状態
	/// </param>
	/// <param name='type'>
	/// 合成種別
	/// </param>
	/// <param name='isScrifice'>
	/// 犠牲カードフラグ
	/// </param>
	public void SetDisplay( bool isDisp, ZombieMergeDefine.EType type, bool isScrifice = false )
	{
		// Every call clears the totals, the bar values and the animation timer, even when only the
		// mode changes.
		this.gameObject.SetActive( isDisp );

		// 変動ステータスの初期化
		this.ResetVariableData();

		// 決定ボタンは非活性
		if( isScrifice == true )
		{
			// 素材選択状態
			this.SetEnableSelectBtn( false );
		}
		else
		{
			// 合成実行状態
			this.SetEnableExecBtn( false );
		}

		// 合成種別を設定
		this.m_Type = type;

		// Shows only the merge or only the rebirth UI and its cost caption; any other type leaves
		// both unchanged.
		switch( this.m_Type )
		{
		// 合成
		case ZombieMergeDefine.EType.eMerge:
			// 合成UI
			this.m_Merge.SetActive( true );
			this.m_ReDeath.SetActive( false );

			// 基準テキスト
			this.Sprites["Text_Mergcost_N"].gameObject.SetActive(true);
			this.Sprites["Text_Redeathcost_N"].gameObject.SetActive(false);
			break;
		// 再誕
		case ZombieMergeDefine.EType.eReDeath:
			this.m_Merge.SetActive( false );
			this.m_ReDeath.SetActive( true );

			// 基準テキスト
			this.Sprites["Text_Mergcost_N"].gameObject.SetActive(false);
			this.Sprites["Text_Redeathcost_N"].gameObject.SetActive(true);
			break;
		}

		// 犠牲先のカード表示中はポジション調整
		if( isScrifice == false )
		{
			// Keeps only the height different between the two cases; x and z always come from the
			// stored base position.
			this.transform.localPosition = new Vector3( this.m_BasePos.x, this.m_BasePos.y, this.m_BasePos.z );
		}
		else
		{
			// The height becomes the fixed value 4 while the sacrifice card is shown.
			this.transform.localPosition = new Vector3( this.m_BasePos.x, cfScrificeHeight, this.m_BasePos.z );
		}
	}
	
	/// <summary>
	/// セレクトボタンを表示非表示する
	/// </summary>
	/// <param name='isDisp'>
	/// 表示状態
	/// </param>
	public void SetDisplaySelectBtn( bool isDisp )
	{
		this.m_SelectBtn.gameObject.SetActive( isDisp );
	}

	/// <summary>
	/// Okボタンの状態をセットする
	/// </summary>
	/// <param name='isEnable'>
	/// Okボタンの状態
	/// </param>
	public void SetEnableSelectBtn( bool isEnable )
	{
		this.m_SelectBtn.SetEnable( isEnable );
		// The background sprite goes gray when the button is disabled; SetEnableExecBtn does the
		// same for its own background.
		this.Sprites["Select_Background"].spriteName = isEnable ? "button_Thick" : "Button_Thick_Gray";
	}

	/// <summary>
	/// Okボタンを表示非表示する
	/// </summary>
	/// <param name='isDisp'>
	/// 表示状態
	/// </param>
	public void SetDisplayExecBtn( bool isDisp )
	{
		this.m_ExecBtn.gameObject.SetActive( isDisp );
	}
	
	/// <summary>
	/// Okボタンの状態をセットする
	/// </summary>
	/// <param name='isEnable'>
	/// Okボタンの状態
	/// </param>
	public void SetEnableExecBtn( bool isEnable )
	{
		this.m_ExecBtn.SetEnable( isEnable );
		this.Sprites["Exec_Background"].spriteName = isEnable ? "button_Thick" : "Button_Thick_Gray";
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// 初期化が完了していない場合は処理しない
		if( this.m_Init == false )
		{
			// Returns until Init has run, since the scene and labels are not linked before then.
			return;
		}
		
		// 合成カードデッキ（コストデータセット）を取得
		MergeCardDeck mergeCardDeck = this.m_Scene.GetMergeCardDeck();

		// コストデータセットがnullの場合は処理しない
		if( mergeCardDeck == null )
		{
			// Returns with nothing to show if the scene has no deck yet.
			return;
		}

		// 合成用ステータスをセットする
		switch( this.m_Type )
		{
		// 合成
		case ZombieMergeDefine.EType.eMerge:
			SetMergeStatus( mergeCardDeck );
			break;

		// 再誕
		case ZombieMergeDefine.EType.eReDeath:
			SetReDeathStatus( mergeCardDeck );
			break;
		}

		// 決定ボタンの状態を設定する
		this.SetOKButton();
	}

	/// <summary>
	/// 変数のデータをリセット
	/// </summary>
	private void ResetVariableData()
	{
		// 各ステータスの初期化
		this.m_PocketMoney = 0;				// 所持金額
		this.m_TtlMergeMoney = 0;			// 合計合成費
		this.m_TtlReDeathMoney = 0;			// 合計再誕費
		this.m_TtlLevel = 0;				// 合計レベル
		this.m_TtlExp = 0;					// 合計経験値
		this.m_TtlPoint = 0f;				// 合計ポイント
		this.m_ExpDistnation = 0;			// 経験値目標値
		this.m_LevelDistnation = 0;			// レベル目標値
		// A displayed level of 0 makes the next merge frame snap straight to the target level
		// instead of animating.
		this.m_DispedLevel = 0;				// 表示レベル
		// A zero timer makes the next frame move the bar by nothing and only start the clock.
		this.m_TimeDelay = 0f;				// 時間差分

		this.m_MergeSlider.sliderValue = 0.0f;
		this.m_ReDeathSlider.sliderValue = 0.0f;
	}

	/// <summary>
	/// 合成時のステータスをセットする
	/// </summary>
	/// <param name='mergeCardDeck'>
	/// 合成カードデッキ
	/// </param>
	private void SetMergeStatus( MergeCardDeck mergeCardDeck )
	{
		// 所持金
		this.m_PocketMoney = GameMng.Inst.PlayerInfo.Value.GP;

		// ポイント,金額をセット
		// 推定値の算出
		mergeCardDeck.MergeEstimate();
		// 推定値の取得
		this.m_TtlMergeMoney = mergeCardDeck.GetTotalCost();
		// -1 marks "no estimate"; when both stay -1 the targets block below is skipped and the
		// previous targets remain.
		this.m_TtlLevel = -1;
		this.m_TtlExp = -1;
		// A cost of 0 means no sacrifice is counted, so the base card's current level and
		// experience are shown instead.
		if( this.m_TtlMergeMoney == 0 ) 
		{
			if (mergeCardDeck.MergeBase != null)
			{
				this.m_TtlLevel = mergeCardDeck.MergeBase.Level;
				// The ratio becomes a percent and is truncated, so 0.427 gives 42.
				this.m_TtlExp = (int)( mergeCardDeck.MergeBase.ExpRatio * 100f );
			}
		}
		else
		{
			this.m_TtlLevel = mergeCardDeck.GetTotalLevel();
			this.m_TtlExp = mergeCardDeck.GetTotalExpRatio();
		}

		// レベルを上げる目標
		if (this.m_TtlLevel >= 0)
		{
			this.m_ExpDistnation = this.m_TtlExp;
			this.m_LevelDistnation = this.m_TtlLevel;

			// バーレベル反映
			if (this.m_DispedLevel != 0)
			{
				// 数値減少時
				if (this.m_DispedLevel > this.m_LevelDistnation)
				{
					// MaxからMin（バーが戻る）
					this.m_ExpDistnation = 0;
				}

				// 数値増加時
				if (this.m_DispedLevel < this.m_LevelDistnation)
				{
					// Minから Max（レベルアップ）
					this.m_ExpDistnation = 100;
				}
			}
			else
			{
				// On the first frame after a reset the displayed level jumps to the target with no
				// animation.
				this.m_DispedLevel = this.m_LevelDistnation;
			}
		}

		// 所持金を表示する
		this.Labels[ "Num_Money" ].text = this.m_PocketMoney.ToString();
		
		// 合成金を表示する
		this.Labels[ "Num_Cost" ].text = this.m_TtlMergeMoney.ToString();

		// 合成プログレスバーを更新する
		if( this.m_MergeSlider != null )
		{
			// 変化時間のセット
			float delayTime = 0.0f;
			// The elapsed time since the last frame drives the bar, so its speed does not depend
			// on frame rate.
			if( this.m_TimeDelay != 0f )
			{
				delayTime = Time.time - this.m_TimeDelay;
			}
			
			this.m_TimeDelay = Time.time;
			
			// バー値取得
			float slider = this.m_MergeSlider.sliderValue * 100f;
			
			// The distance still to go is each remaining level counted as 100 plus the gap within
			// the current level, so the bar moves faster when further away.
			float timeSpeed = System.Math.Abs( this.m_LevelDistnation - this.m_DispedLevel ) * 100 + System.Math.Abs( slider - this.m_ExpDistnation );
			// Example: showing level 5 at 80, target level 6, gives 100 + 20 = 120 and a factor of
			// 120 / 200 + 1 = 1.6; a 0.016 s frame then adds 200 × 0.016 × 1.6 = 5.12.
			timeSpeed = timeSpeed / ZMEUIMergecost.progressBarSpeed + 1.0f;
			
			// 変化値を指定
			if( slider < this.m_ExpDistnation )
			{
				slider += ZMEUIMergecost.progressBarSpeed * delayTime * timeSpeed;
				
				// Clamping stops the bar passing its target and swinging back and forth.
				if( slider > this.m_ExpDistnation )
				{
					slider = this.m_ExpDistnation;
				}
			}
			
			// 変化値を指定
			if( slider > this.m_ExpDistnation )
			{
				slider -= ZMEUIMergecost.progressBarSpeed * delayTime * timeSpeed;
				
				if( slider < this.m_ExpDistnation )
				{
					slider = this.m_ExpDistnation;
				}
			}

			// レベル反映
			if( ( this.m_DispedLevel > this.m_LevelDistnation ) && ( slider <= 0.0f) )
			{
				// After the bar empties while going down, the level drops by one and the bar
				// refills, ready for the next level.
				this.m_DispedLevel--;
				slider = 100.0f;
			}

			// レベル反映
			if( ( this.m_DispedLevel < this.m_LevelDistnation ) && ( slider >= 100.0f) )
			{
				// After the bar fills while going up, the level rises by one and the bar restarts
				// at 0; at level 6 in the example it then runs toward 30.
				this.m_DispedLevel++;
				slider = 0.0f;
			}
			
			// レベルを表示する
			this.Labels[ "Num_LV" ].text = this.m_DispedLevel.ToString();

			// バーを表示する
			this.m_MergeSlider.sliderValue = slider / 100.0f;
		}
	}
	
	
	// ================================
	// ここから再誕UIの制御
	// ================================
	/// <summary>
	/// 再誕時のステータスをセットする
	/// </summary>
	/// <param name='mergeCardDeck'>
	/// 合成カードデッキ
	/// </param>
	private void SetReDeathStatus( MergeCardDeck mergeCardDeck )
	{
		// 所持金
		this.m_PocketMoney = GameMng.Inst.PlayerInfo.Value.GP;
		
		// ポイント,金額をセット
		// 推定値の算出
		mergeCardDeck.ReDeathEstimate();
		// 推定値の取得
		this.m_TtlReDeathMoney = mergeCardDeck.GetTotalCost();
		// -1 stays the point value if there is neither a cost nor a base card.
		this.m_TtlPoint = -1.0f;

		if( this.m_TtlReDeathMoney == 0 ) 
		{
			if (mergeCardDeck.MergeBase != null)
			{
				// The base card's own ratio is shown, as a percent, when nothing is counted for
				// the rebirth.
				this.m_TtlPoint = mergeCardDeck.MergeBase.ReincarnatePointRatio * 100.0f;
			}
		}
		else
		{
			this.m_TtlPoint = mergeCardDeck.GetTotalReDeathPointRatio() * 100.0f;
		}

		// 数値変化目標値設定
		this.m_TtlReDeathRatio = this.m_TtlPoint;

		// 所持金を表示する
		this.Labels[ "Num_Money" ].text = this.m_PocketMoney.ToString();
		
		// 再誕金を表示する
		this.Labels[ "Num_Cost" ].text = this.m_TtlReDeathMoney.ToString();

		// 再誕プログレスバーを更新する
		if( this.m_ReDeathSlider != null )
		{
			// 変化時間のセット
			float delayTime = 0.0f;
			if( this.m_TimeDelay != 0f )
			{
				delayTime = Time.time - this.m_TimeDelay;
			}
			
			this.m_TimeDelay = Time.time;
			
			// プログレスバーの数値変化
			float slider = this.m_ReDeathSlider.sliderValue * 100f;

			// 数値増減最大値
			float timeSpeed = System.Math.Abs( slider - this.m_TtlReDeathRatio );
			// The same speed-up as the merge bar, without levels: only the gap to the target ratio
			// counts.
			timeSpeed = timeSpeed / ZMEUIMergecost.progressBarSpeed + 1.0f;
			
			// 変化値を指定
			// 数値アップ
			if( slider < this.m_TtlReDeathRatio )
			{
				slider += ZMEUIMergecost.progressBarSpeed * delayTime * timeSpeed;
				
				if( slider > this.m_TtlReDeathRatio )
				{
					slider = this.m_TtlReDeathRatio;
				}
			}
			
			// 数値ダウン
			if( slider > this.m_TtlReDeathRatio )
			{
				slider -= ZMEUIMergecost.progressBarSpeed * delayTime * timeSpeed;
				
				if( slider < this.m_TtlReDeathRatio )
				{
					slider = this.m_TtlReDeathRatio;
				}
			}

			// 百分率を表示
			// 倍率を指定桁で文字列化する
			string[] reDeathRatio = PercentFormat.FormatToString( this.m_TtlReDeathRatio, 3, "0.000" ).Split( '.' );
			
			// 上位桁
			this.Labels[ "Num_ReDeathUp" ].text = reDeathRatio[ 0 ] + ".";
			
			// 下位桁
			this.Labels[ "Num_ReDeathDown" ].text = reDeathRatio[ 1 ];
			
			// バーを表示する
			this.m_ReDeathSlider.sliderValue = slider / 100.0f;
		}
	}

	/// <summary>
	/// 決定ボタンの状態をセットする
	/// </summary>
	private void SetOKButton()
	{
		// チュートリアル中は、カード3枚選択した時のみ決定ボタン解放
		if( TutorialMng.Inst.IsEnd == false ) 
		{
			// 選択カウント取得
			int l_isSelect = this.m_Scene.GetSelectCount();

			// 合成決定ボタン有効化
			this.m_Scene.DispIconMergeOK( l_isSelect >= 3 );

			// 決定ボタンの状態を変更
			this.SetEnableSelectBtn( l_isSelect >= 3 );

			// During the tutorial the cost checks below are skipped; only three or more selected
			// cards enable the button.
			return;
		}

		// 種別ごとにボタン状態を分けてセット
		switch( this.m_Type )
		{
			// 合成
			case ZombieMergeDefine.EType.eMerge:
				// Enabled only when the cost is above 0 and affordable: with 1000 money a cost of
				// 1200 stays disabled, and an empty selection with a cost of 0 also stays
				// disabled.
				this.SetEnableSelectBtn( ( this.m_PocketMoney >= this.m_TtlMergeMoney && this.m_TtlMergeMoney > 0 ) );
				this.SetEnableExecBtn( ( this.m_PocketMoney >= this.m_TtlMergeMoney && this.m_TtlMergeMoney > 0 ) );
				break;
				// 再誕
			case ZombieMergeDefine.EType.eReDeath:
				this.SetEnableSelectBtn( ( this.m_PocketMoney >= this.m_TtlReDeathMoney && this.m_TtlReDeathMoney > 0 ) );
				this.SetEnableExecBtn( ( this.m_PocketMoney >= this.m_TtlReDeathMoney && this.m_TtlReDeathMoney > 0 ) );
				break;
		}
	}

	/// <summary>
	/// 選択決定ボタンを押した時の処理
	/// </summary>
	private void onSelectOk()
	{
		// シーン参照して、シーンに定義されているコールバック関数を実行する
		switch( this.m_Type )
		{
			// 合成
			case ZombieMergeDefine.EType.eMerge:
			    // Forwards the press to the scene's handler for the current mode; the exec handler
			    // below does the same.
			    this.m_Scene.BtnMergeSelectOK_OnClick();
				break;
			// 再誕
			case ZombieMergeDefine.EType.eReDeath:
			    this.m_Scene.BtnReDeathSelectOK_OnClick();
				break;
		}
	}

	/// <summary>
	/// 実行決定ボタンを押した時の処理
	/// </summary>
	private void onExecOk()
	{
		// シーン参照して、シーンに定義されているコールバック関数を実行する
		switch( this.m_Type )
		{
			// 合成
			case ZombieMergeDefine.EType.eMerge:
			    this.m_Scene.BtnMergeOK_OnClick();
				break;
			// 再誕
			case ZombieMergeDefine.EType.eReDeath:
			    this.m_Scene.BtnReDeathOK_OnClick();
				break;
		}
	}
}
