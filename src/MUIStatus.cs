/*
 * Shows one card's status in a window cloned from one of three prefabs. OpenL, OpenS and OpenC
 * load the prefab and run Init with the window type; OpenL and OpenS also set up the slide-in
 * animation. Init stores the window as SharedInstance, caches its labels and sprites, zeroes the
 * bars and blanks the parameters. Callers then pass a card to one of the SetData variants, and
 * each variant combines the parameter, ability, experience, profile, attribute and equipment
 * setters in its own mix. Update plays the open slide once card textures have loaded. Close,
 * CloseL, CloseS and CloseC find the open windows and dispose them, which destroys them and clears
 * SharedInstance.
 */
using System;
using UnityEngine;
using System.Linq;

// ステータスウィンドウ
public class MUIStatus : MCView , System.IDisposable
{
	/// <summary>
	/// Every Init sets this and every Dispose clears it, so with several windows open it points to
	/// the last one initialised, and closing any window clears it.
	/// </summary>
	static public MUIStatus SharedInstance {get; private set;}

	// アビリティダイアログを表示しているかどうか
	static public bool IsOpenAbilityWindow
	{
		get
		{
			// With no window open, no ability dialog can be open either, so false is returned
			// instead of dereferencing null.
			if (SharedInstance == null)
			{
				return false;
			}

			return SharedInstance._IsOpenAbilityWindow;
		}
	}

	// ウィンドウのタイプ
	private enum EType
	{
		/// <summary>
		/// Left window, opened by OpenL or the public Init, which shows the ability buttons.
		/// </summary>
		eWndL,
		/// <summary>
		/// Centre window, opened by OpenS, which shows parameters and experience only.
		/// </summary>
		eWndS,
		/// <summary>
		/// Cocktail window, opened by OpenC, which gets a ZMEUICocktailAnim in Init and also shows
		/// abilities.
		/// </summary>
		eWndC,
	};
	
	// アビリティの詳細ダイアログを表示しているかどうか
	private bool _IsOpenAbilityWindow = false;

	// ブラックパネルのルート
	public UnityEngine.GameObject BlackPanelRoot;

	// カード用のアトラス
	private ItemIconAtlas m_Atlas = new ItemIconAtlas();
	
	// ブラック画面がタッチされた時のデリゲートイベント
	public System.Action<MUIStatus> DidTapBlackPanelEvent;

	// アビリティ詳細がタッチされたときのデリゲートイベント(同時に引数としてタップされたボタンも渡す)
	public System.Action<MUIStatus, AbilityInfoBtn> DidTapAbilityEvent;
	
	// 挿入を行うタイプ
	private EType		m_Type;

	// カードデータ（サブクラスで使うためのメンバ）
	private MergeCardInfo m_card = null;

	// カード変更時に、やる展開
	private bool m_OpenAnim;
	/// <summary>
	/// The first TweenPosition among the children, found by SetAnim. When m_OpenAnim is set, Update
	/// plays it once.
	/// </summary>
	private TweenPosition m_SlideAnim;

	// カードスクロール
	private AJUICardScroll m_Scroll;
	
	// 表示するアビリティボタン
	// Inspectorで設定
	[SerializeField]
	private AbilityInfoBtn[] m_dispAbilityButton = new AbilityInfoBtn[3];
	/// <summary>
	/// Returns the same array, so the buttons callers read are the ones the tap event reports.
	/// </summary>
	public AbilityInfoBtn[] DispAbilityButtons { get { return m_dispAbilityButton; } }

	// 表示中のアビリティボタンがあるかどうか
	public bool IsUseAbilityInfoButtons {
		// True if at least one slot is assigned and currently shown. Unassigned slots are skipped
		// rather than throwing.
		get { return m_dispAbilityButton.Any(i => i != null && i.IsDisp); }
	}
	
	/// <summary>
	/// Root of the ability-reset button. Init hides it unless reset is requested; otherwise Init
	/// caches its UIButtons, which SetAbility then enables or disables.
	/// </summary>
	[SerializeField]
	private UnityEngine.GameObject m_AbilityReset;
	private UIButton[] m_UIButtonAbilityReset;
	private PSP2CursorBase m_PSP2CursorAbilityReset;
	/// <summary>
	/// Set by setAbilityResetButton and run by OnAbilityReset.
	/// </summary>
	private System.Action m_didAbilityReset;
	
	// Inspectorで設定()
	// プログレスバー子ども：経験値
	[SerializeField]
	private UISlider LevelProgressBar;
	
	// プログレスバー子ども：ポインス
	[SerializeField]
	private UISlider RedeathProgressBar;
	
	// Awake前に指定したパラメータを使用して、起動
	// static init
	static public MUIStatus OpenL(bool AbilityResetOn = false)
	{
		// The prefab is loaded and cloned on every call, so each call creates a new window rather
		// than reusing one.
		var prefab = MCSceneAssets.Load("Merge/CardStatus/MUICardStatusL") as UnityEngine.GameObject;   
		var go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
		var wnd = go.GetComponent<MUIStatus>();
		// The type given here is what CloseL later matches. The reset flag decides whether the
		// reset button is kept.
		wnd.Init(EType.eWndL, AbilityResetOn);
		// The left window always slides in. The slide waits in Update until card textures are
		// loaded.
		wnd.SetAnim(true);
		return wnd;
	}
	
	// 中央ウィンドウを開く
	// static init
	static public MUIStatus OpenS(bool isSell)
	{
		var prefab = MCSceneAssets.Load("Merge/CardStatus/MUICardStatusS") as UnityEngine.GameObject;
		var go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
		var wnd = go.GetComponent<MUIStatus>();
		wnd.Init(EType.eWndS, false);
		// Only when isSell is true does the window slide in; otherwise SetAnim snaps the panel to
		// the tween's end position.
		wnd.SetAnim(isSell);
		return wnd;
	}
	
	// カクテルモードのウィンドウを開く
	// static init
	static public MUIStatus OpenC()
	{
		var prefab = MCSceneAssets.Load("Merge/CardStatus/MUICardStatusCocktail") as UnityEngine.GameObject;
		var go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab);
		var wnd = go.GetComponent<MUIStatus>();
		// SetAnim is not called here, so m_OpenAnim stays false and Update never plays an open
		// slide for this window.
		wnd.Init(EType.eWndC, false);

		return wnd;
	}

	// 閉じる
	static public void Close(TweenPosition tp = null)
	{
		// 全てのステータス画面を取得
		var wnds = UnityEngine.Object.FindObjectsOfType(typeof(MUIStatus)) as MUIStatus[];
		// With a tween given, each window plays a matching close slide and disposes itself when it
		// ends. Without one, every window is disposed at once.
		if ( tp != null )
		{
			for ( int i = 0; i < wnds.Length; i++ ) wnds[i].SetCloseAnim( tp );
		}
		else
		{
			for ( int i = 0; i < wnds.Length; i++ ) wnds[i].Dispose();
		}
	}
	
	// 左ウィンドウを畳む
	static public void CloseL()
	{
		// Only windows whose stored type is the left type are disposed; other windows stay open.
		FixDelete(EType.eWndL);
	}
	static public void CloseS()
	{
		FixDelete(EType.eWndS);
	}
	static public void CloseC()
	{
		FixDelete(EType.eWndC);
	}
	
	// タイプ別に指定して畳む
	static private void FixDelete(EType type)
	{

		// 全てのステータス画面を取得
		MUIStatus[] wnds = UnityEngine.Object.FindObjectsOfType(typeof(MUIStatus)) as MUIStatus[];
		for ( int i = 0; i < wnds.Length; i++ ) {
			// The match uses m_Type, which Init sets last. A window that never ran Init keeps the
			// enum default, eWndL.
			if (wnds[i].m_Type != type) { continue; }
			wnds[i].Dispose();
		}
	}
	
	// 閉じる
	public void Dispose()
	{
		// The atlas is released before the game object is destroyed.
		m_Atlas.Dispose();
		UnityEngine.Object.Destroy(this.gameObject);
		// This is cleared even when the disposed window was not the one SharedInstance pointed to.
		SharedInstance = null;
	}
	
	
	// ステータス画面上のデータのセット（各データタイプ別）
	// 左区画
	public void SetDataL(MergeCardInfo card)
	{
		// Every SetData variant returns without touching the UI while isLost is set.
		if ( isLost ) return;
		// SetParamater also stores the card in m_card, which DispAbilitySub reads later to choose
		// the ability to show.
		SetParamater(card);
		SetAbility(card);
		SetExp(card);
	}
	// 中央区画
	public void SetDataS(MergeCardInfo card)
	{
		if ( isLost ) return;
		SetParamater(card);
		SetExp(card);
	}
	public void SetDataA(MergeCardInfo card)
	{
		// Unlike the other variants, this one re-caches labels and sprites first. It uses
		// SetParamaterA, which fills only level, max level, personality and the progress label.
		if ( isLost ) return;

		// ラベルの取得
		InitInternalLabel(false);

		// 画像系リソース取得
		InitInternalSprite();

		// プロフィール
		if ( !m_Atlas.isInit ) SetProfile(card);

		// ステータス
		SetParamaterA(card);

		// 属性
		SetAttributeIcon(card);

		// 経験値
		SetExp(card);		
	}
	/// <summary>
	/// Sets parameters, experience and abilities first, then the profile while the atlas is not yet
	/// initialised.
	/// </summary>
	public void SetDataC(MergeCardInfo card)
	{
		if ( isLost ) return;
		SetParamater(card);
		SetExp(card);
		SetAbility(card);
		if ( !m_Atlas.isInit ) SetProfile(card);
		// SetAttributeIcon dereferences the card, so it is skipped for an empty card; the setters
		// above have already blanked the display.
		if (card == null || card.IsNoData) { return; }
		SetAttributeIcon(card);
	}
	public void SetDataE(MergeCardInfo card, bool isNotUpdateProfile, System.Action<UIAtlas> didLoad = null)
	{
		if ( isLost ) return;
		// Passing true keeps the current name, stars and face untouched.
		if ( !isNotUpdateProfile ) SetProfile(card);
		SetParamater(card);
		SetAbility(card);
		SetExp(card);
		SetAttributeIcon(card);
		// didLoad reaches the atlas only when this call initialises it; otherwise it is never
		// called.
		SetEquipInfo(card, didLoad);
	}
	
	// アビリティ詳細を開く（引数毎)
	
	private void DispAbility1()
	{
		// The three handlers take no arguments and map to ability slots 0, 1 and 2.
		DispAbilitySub(0);
	}
	private void DispAbility2()
	{
		DispAbilitySub(1);
	}
	private void DispAbility3()
	{
		DispAbilitySub(2);
	}
	
	private void DispAbilitySub(int AbilityNo)
	{
		// カードが動いている時は、反応しない
		if ( !AJUICardScroll.SharedInstance.IsIdlingScroll )
		{
			// While cards are scrolling, a tap only stops the scroll. The dialog opens on a later
			// tap, once the scroll is idle.
			AJUICardScroll.SharedInstance.StopCardScroll();
			return;
		}

		// コールバック実施
		if ( DidTapAbilityEvent != null ) DidTapAbilityEvent(this, DispAbilityButtons[AbilityNo]);
		
		if (m_Scroll == null)
		{
			// The card-select scroll is looked up by object name only while m_Scroll is still
			// null, then kept.
			var ucr =  UnityEngine.GameObject.Find("UICardSelect(Clone)");
			if ( ucr != null )
			{
				m_Scroll = ucr.transform.GetComponentInChildren<AJUICardScroll>();
			}
		}
		
		// The flag is raised before the dialog opens and lowered by the dialog's DidClose;
		// IsOpenAbilityWindow reports it.
		_IsOpenAbilityWindow = true;
		// Uses m_card, the card most recently passed to SetParamater or SetParamaterA.
		var window = AbilityInfoWnd.Open(m_card.Card.CardAbility.GetAbility(AbilityNo));
		window.DidClose += () => _IsOpenAbilityWindow = false;
	}
	
	// ブラックパネルのセット
	public void SetDispBlackPanel(bool bOn)
	{
	}
	
	// 初期化
	// (アタッチ→開く　の間に行う - Start前)
	public void Init()
	{
		// Public entry for a window built without OpenL. It is treated as a left window with no
		// reset button.
		Init(EType.eWndL, false);
	}
	
	// カードの初期化
	// ウィンドウタイプ別に初期化する
	// 画面表示時の最終チェックも行う。
	private void Init(EType wndType, bool AbilityResetOn /* アビリティ初期化ONかどうか */ = false)
	{
		// Set first, so IsOpenAbilityWindow and SharedInstance refer to this window from now on.
		SharedInstance = this;

		// ラベルゲット
		InitInternalLabel(false);

		// 画像リソース取得
		InitInternalSprite();

		// プログレスバーを初期化しておく
		if ( null != LevelProgressBar ) LevelProgressBar.sliderValue = 0;
		// Both bars start at zero so no value is shown before SetExp runs.
		if ( null != RedeathProgressBar ) RedeathProgressBar.sliderValue = 0;

		// カクテルモードの場合
		if ( wndType == EType.eWndC )
		{
			// カクテルモードコンポーネント生成
			ZMEUICocktailAnim cockAnim = transform.FindChild("Anchor/Panel/Status_Empower").gameObject.AddComponent<ZMEUICocktailAnim>();
			// The cocktail component is added under the Status_Empower child and initialised
			// straight away.
			cockAnim.Init();
		}
		
		// Left and cocktail windows start with all three ability buttons off; SetAbility fills
		// them later. All three slots must be assigned in the Inspector for these types.
		if ( wndType == EType.eWndL || wndType == EType.eWndC ) {
			// 左展開または、カクテルモードでは、アビリティも表示する
			m_dispAbilityButton[0].AbilityButtonOff();
			m_dispAbilityButton[1].AbilityButtonOff();
			m_dispAbilityButton[2].AbilityButtonOff();
		}
		
		// アビリティ初期化ボタンのセット
		if( null != m_AbilityReset ) {
			// Without reset, the button is hidden and m_UIButtonAbilityReset stays null, so
			// SetAbility leaves it alone.
			if (!AbilityResetOn) {
				m_AbilityReset.SetActive(false);
			}
			else {
				m_UIButtonAbilityReset = m_AbilityReset.GetComponents<UIButton>();
			}
		}
		
		// パラメータ表示
		SetParamater(null);
		
		// ブラックパネルの起動があり得るので、通常状態に戻す
		SetDispBlackPanel(false);
		
		// Stored last. FixDelete uses it to choose which windows to close.
		m_Type = wndType;
	}
	
	// アニメ有無のセット
	private void SetAnim(bool isAnim)
	{
		m_SlideAnim = transform.GetComponentInChildren<TweenPosition>();
		if ( m_SlideAnim == null ) return;
		
		// Reset and disabled so the tween does not run on its own before Update starts it.
		m_SlideAnim.Reset();
		m_SlideAnim.enabled = false;
		// With no animation, the panel is placed at the tween's end position, so it appears
		// already open.
		if ( !isAnim ) m_SlideAnim.transform.localPosition = m_SlideAnim.to;
		
		m_OpenAnim = isAnim;
	}
	
	// パラメータの設定
	// カードのセットだけ行うパターン。
	// 表示に必要なパラメータのセットが行われる。
	private void SetParamater(MergeCardInfo card)
	{
		// 変更も行う
		m_card = card;

		// 初期の状態
		if ( card == null || card.IsNoData )
		{
			// For an empty card, every value and boost label is cleared and the colour sprites are
			// set with personality 0.
			Labels["Num_NowLevel"].text		= "";
			Labels["Num_MaxLevel"].text		= "";
			Labels["Num_Hp"].text			= "";
			Labels["Num_Mp"].text			= "";
			Labels["Num_Attack"].text		= "";
			Labels["Num_Defence"].text		= "";
			Labels["Num_Speed"].text		= "";
			Labels["Num_Int"].text			= "";
			Labels["Label_Type_Name"].text	= "";

			// 覚醒率
			SetReDeathProgress( card );

			// カラーステータスの文字列設定
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Level"] , Sprites["Label_Type"]);
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Hp"], Sprites["Label_Mp"], Sprites["Label_Attack"], Sprites["Label_Defence"], Sprites["Label_Speed"], Sprites["Label_Int"], 0);

			// HP MP などの基礎数値
			Labels["Num_Hp_Boost"].text		= "";
			Labels["Num_Mp_Boost"].text		= "";
			Labels["Num_Attack_Boost"].text	= "";
			Labels["Num_Defence_Boost"].text= "";
			Labels["Num_Speed_Boost"].text	= "";
			Labels["Num_Int_Boost"].text	= "";

		}
		else
		{
			// 覚醒率
			SetReDeathProgress( card );

			// ※パラメータ
			Labels["Num_NowLevel"].text		= card.Level.ToString();
			// The max level carries a leading slash: level 12 of 50 shows "12" and "/50".
			Labels["Num_MaxLevel"].text		= "/" + card.LevelMax.ToString();
			Labels["Num_Hp"].text			= card.HP.ToString();
			Labels["Num_Mp"].text			= card.MP.ToString();
			Labels["Num_Attack"].text		= card.Atk.ToString();
			Labels["Num_Defence"].text		= card.Def.ToString();
			Labels["Num_Speed"].text		= card.Spd.ToString();
			Labels["Num_Int"].text			= card.Int.ToString();
			Labels["Label_Type_Name"].text	= CardDefine.GetPersonality(card.Personality);

			// カラーステータスの文字列設定
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Level"], Sprites["Label_Type"]);
			AJUIRequestCardParamater.SetParamsOnPersonalColor(Sprites["Label_Hp"], Sprites["Label_Mp"], Sprites["Label_Attack"], Sprites["Label_Defence"], Sprites["Label_Speed"], Sprites["Label_Int"], (int)card.Personality);

			// HP MP などの基礎数値
			Labels["Num_Hp_Boost"].text		= card.ExtHP  != 0 ? "(+" + card.ExtHP.ToString() + ")" : "";
			Labels["Num_Mp_Boost"].text		= card.ExtMP  != 0 ? "(+" + card.ExtMP.ToString() + ")" : "";
			Labels["Num_Attack_Boost"].text	= card.ExtAtk != 0 ? "(+" + card.ExtAtk.ToString() + ")" : "";
			Labels["Num_Defence_Boost"].text= card.ExtDef != 0 ? "(+" + card.ExtDef.ToString() + ")" : "";
			Labels["Num_Speed_Boost"].text	= card.ExtSpd != 0 ? "(+" + card.ExtSpd.ToString() + ")" : "";
			Labels["Num_Int_Boost"].text	= card.ExtInt != 0 ? "(+" + card.ExtInt.ToString() + ")" : "";
		}
	}
	
	// パラメータの設定
	// カードのセットだけ行うパターン。
	// 表示に必要なパラメータのセットが行われる。
	private void SetParamaterA(MergeCardInfo card)
	{
		// 変更も行う
		m_card = card;
		
		// 初期の状態
		if ( card == null || card.IsNoData )
		{
			// Only level, max level and personality are handled here. The HP, MP and other stat
			// labels keep whatever they held before.
			Labels["Num_NowLevel"].text		= "";
			Labels["Num_MaxLevel"].text		= "";
			Labels["Label_Type_Name"].text	= "";

			// 覚醒率
			SetReDeathProgress( card );
		}
		else
		{
			// ※パラメータ
			Labels["Num_NowLevel"].text		= card.Level.ToString();
			Labels["Num_MaxLevel"].text		= "/" + card.LevelMax.ToString();
			Labels["Label_Type_Name"].text	= CardDefine.GetPersonality(card.Personality);

			// 覚醒率
			SetReDeathProgress( card );
		}
	}

	// 覚醒率
	private void SetReDeathProgress( MergeCardInfo card )
	{
		// Windows without a progress label skip this step entirely.
		if ( !Labels.ContainsKey( "Num_RedeathProgress" ) ) return;

		// The label is shown only for a real card that can reincarnate. Otherwise it is disabled
		// and not formatted.
		bool bOn = card != null && !card.IsNoData && card.Card.isRedeathAble;
		Labels["Num_RedeathProgress"].enabled = bOn;
		if ( !bOn ) return;

		PercentFormat.SetReDeathProgress( Labels["Num_RedeathProgress"], card.ReincarnatePointRatio );
	}
	
	// アビリティ用データののセット
	// カードのセットだけ行うパターン。
	// 表示に必要なパラメータのセットが行われる。
	private void SetAbility(MergeCardInfo card)
	{
		// アビリティ調整
		for (int i = 0; i < 3; i++)
		{
			// Each slot gets the card, which may be null, and its own index 0 to 2.
			m_dispAbilityButton[i].SetAbilityName(card, i);
		}
		
		// 進化可能レベルの取得
		int evolveLv;
		if (card != null) {
			// The level that unlocks the reset button comes from the rarity table row for the
			// card's rank.
			ZALDENEX.Net.Tm_card_rarity_list rarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList ((int)card.Rank);
			evolveLv= rarity.level_ability_2;
		} else {
			// With no card the threshold is 0, which keeps the reset buttons disabled.
			evolveLv = 0;
		}
		
		if( null != m_AbilityReset && null != m_UIButtonAbilityReset ) {
			// The buttons are enabled only when the threshold is above 0 and the card has reached
			// it. With a threshold of 30, level 29 is disabled and level 30 is enabled. card.Level
			// is read only when the threshold is above 0, so a null card is never dereferenced
			// here.
			if( 0 < evolveLv && evolveLv <= card.Level ) {
				foreach( UIButton eachBtn in m_UIButtonAbilityReset ) {
					eachBtn.isEnabled = true;
					eachBtn.UpdateColor(true,true);
				}
			}
			else {
				foreach( UIButton eachBtn in m_UIButtonAbilityReset ) {
					eachBtn.isEnabled = false;
					eachBtn.UpdateColor(false,true);
				}
			}
		}
	}

	// アビリティ初期化ボタンを押した時の処理をセット
	public void setAbilityResetButton( System.Action didAbilityReset ) {
		m_didAbilityReset = didAbilityReset;
	}
	
	// アビリティ初期化ボタンが押された
	private void OnAbilityReset() {
		// Does nothing when no callback has been registered.
		if( null != m_didAbilityReset ) {
			m_didAbilityReset();
		}
	}
	
	// 経験値等データののセット
	// カードのセットだけ行うパターン。
	// 表示に必要なパラメータのセットが行われる。
	private void SetExp(MergeCardInfo card)
	{
		// Both bars are zeroed first, so an empty card leaves them at zero.
		if ( null != LevelProgressBar )		LevelProgressBar.sliderValue = 0;
		if ( null != RedeathProgressBar )	RedeathProgressBar.sliderValue = 0;

		// 初期の状態
		if ( card == null || card.IsNoData ) {
			return;
		}
		
		// スライドバーのセット
		if ( !card.Card.isRedeathAble ) {
			// Cards that cannot reincarnate show the level bar. Reincarnating cards show the other
			// bar filled with ReincarnatePointRatio.
			LevelProgressBar.gameObject.SetActive(true);
			RedeathProgressBar.gameObject.SetActive(false);
			// At max level the bar stays at zero instead of showing ExpRatio.
			if ( null != LevelProgressBar && card.Level != card.LevelMax )	LevelProgressBar.sliderValue		= card.ExpRatio;

		} else {
			LevelProgressBar.gameObject.SetActive(false);
			RedeathProgressBar.gameObject.SetActive(true);
			if ( null != RedeathProgressBar )	RedeathProgressBar.sliderValue	= card.ReincarnatePointRatio;
		}
	}
	
	// プロフィールのセット
	// カードのセットだけ行うパターン。
	// 表示に必要なパラメータのセットが行われる。
	private void SetProfile(MergeCardInfo card)
	{
		// Returns without changes when the attribute label entry is null.
		if ( Labels["tx_Attribute"] == null ) {
			return;
		}

		if ( card == null || card.IsNoData )
		{
			Labels["tx_Attribute"].text	= "";
			Labels["Name"].text			= "";
			
			// For an empty card the face sprite is hidden and the atlas is not initialised.
			Sprites["face2_dummy"].enabled = false;
			return;
		}
		else
		{
			// 属性テキスト（例：勇者）
			Labels["tx_Attribute"].text	= card.Card.BaseCard.Attr_Name;

			// カード名称
			Labels["Name"].SetLavelWithScaling( card.Card.BaseCard.Name );

			// レア度の星
			for ( int i = 0; i < 5; i++ ) {
				// All five stars are cleared first, then only the star for the rank is lit: rank 0
				// lights RareStar1 and rank 4 lights RareStar5.
				Sprites["RareStar" + (i + 1).ToString()].enabled = false;
			}
			Sprites["RareStar" + ((int)card.Card.BaseCard.Rank + 1).ToString()].enabled = true;
		}

		// The face icon is set inside the atlas callback, which checks isLost again before
		// touching the sprite.
		m_Atlas.Init(() => 
		{
			if(isLost) return;
			m_Atlas.SetSprite(null, Sprites["face2_dummy"],1 , card.Card.BaseCard.TemplateID, CardResourceDefine.ESpriteType.eIcon);
		});

	}
	
	// 属性アイコンの更新
	private void SetAttributeIcon(MergeCardInfo card)
	{
		AttrIconLoadApply attrLoad = Sprites["attribute_icon"].gameObject.GetComponent<AttrIconLoadApply>();
		// Any previous icon loader is removed so the new card's attribute is loaded.
		if (attrLoad != null) { UnityEngine.Object.Destroy(attrLoad); }
		
		// attributeの設定
		attrLoad = Sprites["attribute_icon"].gameObject.AddComponent<AttrIconLoadApply>();
		// The new loader receives the card's attribute as an int.
		attrLoad.ATTR = (int)card.Card.BaseCard.Attr;
	}
	
	// ◆装備情報セット
	// (EquipLocationからの移植)
	private void SetEquipInfo(MergeCardInfo card, System.Action<UIAtlas> didLoad)
	{
		// For an unequipped card the icon is hidden and the name and level labels are cleared.
		if (!card.Card.IsEquipped)
		{
			Sprites["Item_Equip_Status"].enabled = false;
			Labels["Label_EquipName_Status"].text = "";
			Labels["Label_EquipLV_Status"].text = "";
			return;
		}

		// The equipment is looked up in the player's equipment by the card's equipped index.
		EquipInfo info = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( card.Card.EquippedIndex );
		Labels["Label_EquipName_Status"].text = info.Name;
		Labels["Label_EquipLV_Status"].text = info.GetLevelLocalizedText(true);
		// If the atlas is not yet initialised, it is initialised and the icon is set in its
		// callback. Otherwise the icon is set at once.
		if ( !m_Atlas.isInit ) {
			m_Atlas.Init(() => 
			{
				Sprites["Item_Equip_Status"].enabled = true;
				m_Atlas.SetSprite(Sprites["Item_Equip_Status"], null , 12 , info.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
			});

			// The wrapper lets a null didLoad pass without error.
			m_Atlas.DidLoad = (UIAtlas atlas) => {
				if ( didLoad != null ) {
					didLoad(atlas);
				}
			};
		}else{
			Sprites["Item_Equip_Status"].enabled = true;
			m_Atlas.SetSprite(Sprites["Item_Equip_Status"], null ,12,info.EquipTemplateID,EquipDefine.ESpriteType.eIcon);
		}

	}

	private void Update(){

		// The slide waits until card texture loading has ended. The flag is then cleared so the
		// slide plays only once.
		if ( m_OpenAnim )
		{
			if ( GraphicsMng.Inst.isEndedCardTexLoad() ) 
			{
				TweenAnim.Play(m_SlideAnim, true);
				// The panel fades in with the slide's delay and duration, so both run together.
				TweenAnim.AlphaIn(transform.FindChild("Anchor/Panel").gameObject, m_SlideAnim.delay, m_SlideAnim.duration);
				m_OpenAnim = false;
			}
		}
	}
	
	private void SetCloseAnim(TweenPosition stp)
	{
		// The close slide is built on the panel's own tween and reuses the given tween's timing
		// and curve.
		var panel = transform.FindChild("Anchor/Panel").gameObject;
		var tp = TweenAnim.GetTP(panel);
		
		// 閉じるアニメの追加
		var len = stp.from.y - stp.to.y;
		tp.from = tp.gameObject.transform.localPosition;
		tp.to = new Vector3(tp.from.x, tp.from.y - len, tp.from.z);
		tp.delay = stp.delay;
		tp.duration = stp.duration;
		tp.method = stp.method;
		tp.animationCurve = stp.animationCurve;
		tp.eventReceiver = this.gameObject;
		// When the tween finishes, it calls Dispose on this object by name, which destroys the
		// window.
		tp.callWhenFinished = "Dispose";
		
		TweenAnim.Play(tp, true);
	}

}
