/*
 * Builds one league panel on the colosseum main screen and handles its animations. Init fills the
 * labels, sprites and buttons from a league record, using a tutorial branch or a normal branch,
 * then loads a per-league atlas into the background and title sprites and calls the optional
 * callback. PlayMove, PlayAlpha, PlayScale and ScaleEnd run in sequence: each tween names the next
 * method as its finish callback, and the last one raises DidScaling. SetDisp(false) destroys the
 * panel at once if it has moved, or fades it out first. A companion component on the "Chain" child
 * updates a chain countdown every frame and switches the panel's player-rate labels on or off.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ConsiumMain画面リーグパネル
/// </summary>
public class UIColosseumLeaguePnl : MCView, IDisposable
{
	/// <summary>ライバルリストの最終位置</summary>
	private const float RIVAL_LIST_TOP_POS = 0.0f;

	//= public =================================================================
	/// <summary>エントリーイベント</summary>
	public event System.Action<ColosseumLeagueBase> DidEntry;
	public event System.Action DidCheckReward;
	public event System.Action DidScaling;
	public ColosseumLeagueBase Info { get; private set; }
	public int Index {get; private set;}
	/// <summary>
	/// Falls back to the slot position when there is no league record, so an empty slot still picks
	/// its atlas and sprite names by Index.
	/// </summary>
	public int NameIdx { get { return (Info == null) ? Index : Info.NameIndex; } }

	/// <summary>インスタンス破棄</summary>
	public void Dispose()
	{
		// With Unity's overloaded equality, a destroyed component compares equal to null, so a
		// repeated call returns here instead of touching a dead object.
		if (this == null || this.gameObject == null) {return;}

		// The events are cleared before Destroy so a later button message or tween callback finds
		// no subscribers.
		DidEntry = null;
		DidCheckReward = null;
		DidScaling = null;
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>初期化</summary>
	public void Init(int leagueIdx, GameObject parent, ColosseumLeagueBase leagueInfo, Action didLaod = null)
	{
		this.Index = leagueIdx;
		if(leagueInfo != null) {
			this.Index = leagueIdx;
		}
		this.Info = leagueInfo;

		// The panel is parented first; every FindChild and component lookup below works on this
		// object's hierarchy.
		ParentChild.MakeParentChild(parent, this.gameObject);

		// イベントマスク
		m_MaskObj = transform.FindChild("Base_Mask").gameObject;
		// Both tweens start disabled; PlayMove and PlayScale enable them when they are needed.
		GetComponent<TweenPosition>().enabled = false;
		m_MaskObj.GetComponent<TweenScale>().enabled = false;
		
		// These must run before any Labels, Sprites or Buttons lookup by child name below.
		this.InitInternalLabel(false);
		this.InitInternalSprite();
		this.InitInternalButton(true);
		
		// リザルトの閉じる
		this.Sprites["coliseum_List_Close"].enabled = false;

		// コロシアムチュートリアル中はTutorialを使う
		if (TutorialMng.Inst.IsExec())
		{
			InitTutorial();
		}
		else
		{
			InitNormal();
		}

		// The atlas file name is AtlasFileName with NameIdx appended; for example, NameIdx 3
		// appends "3". The callback runs whether or not loading succeeded.
		_AtlasLoader._Widgets = GetWidgets();
		_AtlasLoader.Load(_AtlasLoader.AtlasFileName + NameIdx, delegate(bool success) {
			if (didLaod != null) {
				didLaod();
			}
		});
	}

	/// <summary>
	/// Returns two entries: the background with the title-bar sprite, not pixel-perfect, and the
	/// title with the league-name sprite, pixel-perfect.
	/// </summary>
	AtlasLoader.WidgetObj[] GetWidgets()
	{
		AtlasLoader.WidgetObj wo = null;
		List<AtlasLoader.WidgetObj> wodList = new List<AtlasLoader.WidgetObj>();

		wo = new AtlasLoader.WidgetObj();
		wo._Obj = _SpriteBG;
		wo._SpriteName = ColosseumDefine.GetTexName_TitleBar(NameIdx);
		wo._isPixelPerfect = false;
		wodList.Add(wo);

		wo = new AtlasLoader.WidgetObj();
		wo._Obj = _SpriteTitle;
		wo._SpriteName = ColosseumDefine.GetTexName_TitleLeagueName(NameIdx);
		wo._isPixelPerfect = true;
		wodList.Add(wo);

		return wodList.ToArray();
	}

	/// <summary>
	/// チュートリアルパネル
	/// </summary>
	private void InitTutorial()
	{
		// In the tutorial the reward button is hooked up and then disabled. The entry button stays
		// usable only on the Index 0 panel, after eDeckColEdit and before eSelectColiseum is done;
		// only that case creates the battle icon.
		UISprite uiSprite;

		//背景画像変更
		uiSprite = transform.FindChild("coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
		uiSprite.spriteName = ColosseumDefine.GetTexName_TitleBar(this.NameIdx);

		//リーグタイトル変更
		uiSprite = transform.FindChild("Text_Lank_Low").gameObject.GetComponent<UISprite>();
		uiSprite.spriteName = ColosseumDefine.GetTexName_TitleLeagueName(this.NameIdx);
		uiSprite.MakePixelPerfect();

		SetMask(false);
		SetBtn(true);

		this.Buttons["Button_HoshuCheck"].target = this.gameObject;
		this.Buttons["Button_HoshuCheck"].functionName = "BntCheckReward";

		// リザルトの閉じる
		this.Sprites["coliseum_List_Close"].enabled = false;

		//賞金表示ボタンは押せない
		transform.FindChild("Button_HoshuCheck").gameObject.GetComponent<UIButton>().isEnabled = false;

		// ボタンロック
		if (Index != 0 || TutorialMng.Inst.IsDone(TutorialDefine.ETutorialEvent.eSelectColiseum))
		{
			// Covers every panel except Index 0, and every panel once the select step is done;
			// these show the closed result view.
			transform.FindChild("Button_Nyujo").gameObject.GetComponent<UIButton>().isEnabled = false;

			// リザルトの表示
			SetCloseText();
		}
		else if (!TutorialMng.Inst.IsDone(TutorialDefine.ETutorialEvent.eDeckColEdit))
		{
			// エントリー、参加処理までとめる
			transform.FindChild("Button_Nyujo").gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		// 最終結果
		else
		{
			// 「対戦する」アイコンを生成
			m_IconObj = UIColosseumTutorial.CreateIconBattle(this.gameObject);
			// Created hidden; SetDispIcon shows it later.
			m_IconObj.SetActive(false);
		}

		this.Sprites["mark_Join"].enabled = false;
		transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().enabled = false;
		this.Labels["Text_GetPt"].enabled = false;
		this.Labels["Text_SankaJoken2"].text = Localization.Localize("COLOSSEUM_LEAGUE_CONDITION_NONE");
		this.Labels["Text_SankaJoken3"].text = string.Empty;
		this.Labels["Text_NoeLank"].enabled = false;
		this.Labels["Label_Sank"].enabled = false;
		this.Labels["Label_NoeLank"].enabled = false;
		this.Labels["Label_GetPt"].enabled = false;

		// プレイヤーレート無効
		SetPlayerRate(false);

		// チェイン無効
		InitChain(false);
	}

	/// <summary>
	/// リーグパネル初期化
	/// </summary>
	private void InitNormal()
	{
		// A null Info means this slot has no league. The slot is shown closed and both colliders
		// are turned off, returning before any Info access.
		if(this.Info == null) {
			SetCloseText();
			Close();
			return;
		}

		// Half time and close are treated like an empty slot.
		if(GameMng.Inst.ColosseumMng.State == ColosseumDefine.EState.eHalfTime ||
		   GameMng.Inst.ColosseumMng.State == ColosseumDefine.EState.eClose)
		{
			SetCloseText();
			Close();
			return;
		}

		UISprite uiSprite;

		//背景画像変更
		uiSprite = transform.FindChild("coliseum_List_LankLow").gameObject.GetComponent<UISprite>();
		uiSprite.spriteName = ColosseumDefine.GetTexName_TitleBar(this.NameIdx);
		
		//リーグタイトル変更
		uiSprite = transform.FindChild("Text_Lank_Low").gameObject.GetComponent<UISprite>();
		uiSprite.spriteName = ColosseumDefine.GetTexName_TitleLeagueName(this.NameIdx);
		uiSprite.MakePixelPerfect();

		// イベントマスクを無効
		SetMask(false);

		// エントリー出来ない場合は、選択ボタンを砂嵐にする
		if(GameMng.Inst.ColosseumMng.IsEntry())
		{
			// During the entry period the button stays active if the league accepts entry or the
			// player has already joined; otherwise it turns gray. Outside the entry period it is
			// always active.
			if(Info.IsEntryEnable()) {
				SetBtn(true);
			}
			else if(Info.IsJoin()) {
				SetBtn(true);
			}
			else {
				SetBtn(false);
			}
		}
		else {
			SetBtn(true);
		}

		this.Buttons["Button_HoshuCheck"].target = this.gameObject;
		// The button sends a message by name, so this string must match the method name exactly,
		// spelled BntCheckReward.
		this.Buttons["Button_HoshuCheck"].functionName = "BntCheckReward";

		// 参加しているリーグ
		if(Info.IsJoin())
		{
			// ポイントは非表示
			this.Labels["Label_GetPt"].enabled = false;
			// Passes a singular and a plural key, so the text follows the point count.
			this.Labels["Text_GetPt"].text = LocalizeName.Quantity(Info.Point, "COLOSSEUM_RESULT_000", "COLOSSEUM_RESULT_000S");

			// ランク
			if(0 >= Info.Rank) {
				this.Labels["Label_NoeLank"].enabled = false;

				// まだ結果が開示されていない場合

				this.Labels["Text_NoeLank"].text = Localization.Localize("COLOSSEUM_LEAGUE_PNL_001", Info.PlayerCount);
				transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetJudge((ColosseumLeagueInfo)Info, false, Info.PlayerCount);
				transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().MakePixelPerfect();
			}
			else {
				this.Labels["Label_NoeLank"].enabled = false;
				this.Labels["Text_NoeLank"].text = Localization.Localize("COLOSSEUM_LEAGUE_PNL_001", Info.Rank);
				transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().spriteName = "Rank_" + GameMng.Inst.ColosseumMng.GetJudge((ColosseumLeagueInfo)Info, false);
				transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().MakePixelPerfect();
			}

			this.Sprites["mark_Join"].enabled = true;
		}
		// 参加していないリーグ
		else {
			this.Labels["Text_GetPt"].enabled = false;
			this.Labels["Label_GetPt"].enabled = false;
			this.Labels["Text_NoeLank"].enabled = false;
			this.Labels["Label_NoeLank"].enabled = false;
			transform.FindChild("Icon_Lank/Rank").GetComponent<UISprite>().enabled = false;
			this.Sprites["mark_Join"].enabled = false;
		}

		this.Labels["Text_SankaJoken2"].text = Info.CondMsg;
		this.Labels["Text_SankaJoken3"].text = Info.CondMsg2;

		// リザルトの閉じる
		this.Sprites["coliseum_List_Close"].enabled = false;

		// Order matters here. The rate is shown first, then the chain component's Init runs
		// UpdateChain at once, and that hides the rate again while a chain is running.
		SetPlayerRate(true);

		InitChain(true);
	}

	/// <summary>
	/// リザルト表示に変更
	/// </summary>
	private void SetCloseText()
	{
		// Every label is hidden, but only sprites on active objects are disabled; sprites on
		// inactive objects keep their flag. Only the close sprite is left showing.
		foreach (UILabel label in Labels.Values) {
			label.enabled = false;
		}
		foreach (UISprite sprite in Sprites.Values) {
			if (sprite.gameObject.activeSelf) {
				sprite.enabled = false;
			}
		}
		Sprites["coliseum_List_Close"].enabled = true;
	}

	/// <summary>
	/// パネル表示セット
	/// </summary>
	public void SetDisp(bool disp)
	{
		// Passing true does nothing. After PlayMove the panel is destroyed without a fade;
		// otherwise it fades out, and Dispose runs when the fade ends.
		if (disp) return;

		if (m_MovePanel) {
			Dispose();
		}
		else {
			FadeOut();
		}
	}

	/// <summary>
	/// チュートリアルのアイコン表示制御
	/// </summary>
	public void SetDispIcon(bool disp)
	{
		m_IconObj.SetActive(disp);

		if (!disp)
		{
			// Hiding the icon hands control back to whatever tutorial UI is found in the scene.
			UIColosseumTutorial uiTutorial = FindObjectOfType(typeof(UIColosseumTutorial)) as UIColosseumTutorial;
			if (uiTutorial != null) uiTutorial.SetColiPanel();
		}
	}

	/// <summary>
	/// パネルの移動アニメーションを再生
	/// </summary>
	public void PlayMove(Vector3 toPos)
	{
		// Setting this flag makes a later SetDisp(false) destroy the panel without fading.
		m_MovePanel = true;

		TweenPosition tween = GetComponent<TweenPosition>();
		tween.from = transform.localPosition;

		Vector3 targetPos = transform.localPosition;
		// Only y changes, and it is negated: for toPos.y = 120 the panel moves to y = -120 and
		// keeps its x and z.
		targetPos.y = -(toPos.y);
		tween.to = targetPos;
		tween.Reset();
		tween.enabled = true;
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "PlayAlpha";

		// 移動完了まで、コリジョン外して、リストクリックされないようにする（ぎっちり配置してるから、ずれるとボタン押せちゃう）
		BoxCollider[] colliders = transform.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider col in colliders)
		{
			col.enabled = false; // 移動後に復帰する
		}
	}

	/// <summary>
	/// アルファアニメーションを再生
	/// </summary>
	public void PlayAlpha()
	{
		// 表示
		SetMask(true);

		// The scale tween is held off while the alpha fade plays; PlayScale enables it after the
		// fade.
		m_MaskObj.GetComponent<TweenScale>().enabled = false;

		TweenAlpha tween = m_MaskObj.GetComponent<TweenAlpha>();
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "PlayScale";
		tween.enabled = true;
		tween.Reset();
		tween.Play(true);
	}

	/// <summary>
	/// スケールアニメーションを再生
	/// </summary>
	public void PlayScale()
	{
		TweenScale tween = m_MaskObj.GetComponent<TweenScale>();
		tween.enabled = true;
		tween.Reset();
		tween.Play(true);
		tween.eventReceiver = this.gameObject;
		tween.callWhenFinished = "ScaleEnd";
	}

	/// <summary>
	/// プレイヤーレート表示設定
	/// </summary>
	public void SetPlayerRate(bool disp)
	{
		// チュートリアル中はプレイヤー参加状況を非表示
		if (TutorialMng.Inst.IsExec())
		{
			// In the tutorial the rate is always hidden, whatever disp is.
			Labels["Text_Sank"].enabled = false;
			Labels["Label_Sank"].enabled = false;
			return;
		}

		if (disp)
		{
			Labels["Text_Sank"].enabled = true;
			Labels["Label_Sank"].enabled = true;
			Labels["Text_Sank"].text = Localization.instance.Get("COLOSSEUM_LEAGUE_ENTRY_RATE") + ":";
			// Reads Info, so disp = true needs a non-null Info.
			Labels["Label_Sank"].text = Info.PlayerRateStr;
		}
		else
		{
			Labels["Text_Sank"].enabled = false;
			Labels["Label_Sank"].enabled = false;
		}
	}

	/// <summary>
	/// マスク表示設定
	/// </summary>
	void SetMask(bool enable)
	{
		m_MaskObj.SetActive(enable);
	}

	/// <summary>
	/// ボタン表示設定
	/// </summary>
	void SetBtn(bool enable)
	{
		// One flag drives the collider, the button sprite, the localize key and the optional text
		// sprite together. Localize() at the end applies the new key.
		UISlicedSprite btn = Buttons["Button_Nyujo"].GetComponentInChildren<UISlicedSprite>();
		UILocalize btnTxt = Buttons["Button_Nyujo"].GetComponentInChildren<UILocalize>();
		UISprite btnTxtSprite = btnTxt.GetComponent<UISprite>();

		Buttons["Button_Nyujo"].GetComponent<Collider>().enabled = enable;
		
		if (enable) {
			btn.spriteName = "Button_Thick";
			btnTxt.key = "TEX_COLISEUM_BN_001";
			
			if (btnTxtSprite != null) {
				btnTxtSprite.spriteName = "Text_Enter";
			}
		}
		else {
			btn.spriteName = "Button_Thick_Gray";
			btnTxt.key = "TEX_COLISEUM_BN_002";
			
			if (btnTxtSprite != null) {
				btnTxtSprite.spriteName = "Text_Enter_No";
			}
		}
		
		btnTxt.Localize();
	}

	/// <summary>
	/// 選択不可設定
	/// </summary>
	void Close()
	{
		// Only input and the mask are turned off here; the visuals stay as they were.
		Buttons["Button_HoshuCheck"].GetComponent<Collider>().enabled = false;
		Buttons["Button_Nyujo"].GetComponent<Collider>().enabled = false;
		m_MaskObj.SetActive(false);
	}
	
	/// <summary>
	/// チェイン初期化
	/// </summary>
	private void InitChain(bool disp)
	{
		// Adds a new component on every call, so this should run once per panel.
		transform.FindChild("Chain").gameObject.AddComponent<UIColosseumLeaguePnlChain>().Init(this, disp);
	}
	
	/// <summary>
	/// フェードアウト
	/// </summary>
	private void FadeOut()
	{
		TweenAlpha tween = null;
		var list = this.gameObject.GetComponentsInChildren<UIWidget>();
		foreach (var wd in list) {
			// Each widget fades from 1 to 0 over 0.5 s with no delay. Only the last tween gets the
			// Dispose callback; with no widgets, no callback is set and the panel stays.
			tween = TweenAnim.GetTA(wd.gameObject);
			tween.from = 1.0f;
			tween.to = 0.0f;
			tween.delay = 0.0f;
			tween.duration = 0.5f;
			TweenAnim.Play(tween);
		}

		if (tween != null) {
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "Dispose";
		}
	}

	/// <summary>スケールイベント</summary>
	private void ScaleEnd()
	{
		if (DidScaling != null) {
			DidScaling();
		}
	}
	
	//= private,protected ======================================================
	private bool m_MovePanel;
	private GameObject m_MaskObj;
	private GameObject m_IconObj;
	
	[SerializeField]
	private AtlasLoader _AtlasLoader;
	
	[SerializeField]
	private UISprite _SpriteBG;
	
	[SerializeField]
	private UISprite _SpriteTitle;

	/// <summary>エントリーボタン押下</summary>
	private void BtnEntry() 
	{
		// Set before DidEntry, so the flag is already in place if a handler destroys this panel.
		_AtlasLoader._isClearOnDestroy = false;

		if (DidEntry != null) {
			DidEntry(this.Info);
		}
	}

	/// <summary>賞金確認ボタン押下</summary>
	private void BntCheckReward()
	{
		if (DidCheckReward != null) {
			DidCheckReward();
		}
	}
}

/// <summary>
/// ConsiumMain画面リーグパネルチェインクラス
/// </summary>
public class UIColosseumLeaguePnlChain : MonoBehaviour
{
	//= private,protected ======================================================
	private bool m_Disp;
	/// <summary>
	/// This is the panel that owns this component; its player-rate labels are switched on and off
	/// from here.
	/// </summary>
	private UIColosseumLeaguePnl m_LeaguePnl;
	private UILabel m_Label;
	private TimeLimitCounter m_Timer = new TimeLimitCounter();

	/// <summary>初期化</summary>
	public void Init(UIColosseumLeaguePnl leaguePnl, bool disp)
	{
		m_LeaguePnl = leaguePnl;

		// The countdown is taken from the league's UseLeastChain; Init needs a panel whose Info is
		// set.
		m_Timer.UpdateJST(leaguePnl.Info.UseLeastChain);

		m_Label = transform.FindChild("Label_Time").GetComponent<UILabel>();
		
		m_Disp = disp;

		// Runs once right away so the first frame already shows the correct state.
		UpdateChain();
	}

	// ----------------------------------------
	
	/// <summary>更新</summary>
	private void Update()
	{
		UpdateChain();
	}
	
	private void UpdateChain()
	{
		// チェイン中
		if(m_Timer.isValid && m_Disp)
		{
			// The countdown shows hours without padding and minutes and seconds padded: RestHour
			// 1, RestMin 5, RestSec 9 gives "1:05:09".
			gameObject.SetActive(true);

			m_Label.text = m_Timer.RestHour.ToString("0") + ":" +
				m_Timer.RestMin.ToString("00") + ":" +
					m_Timer.RestSec.ToString("00");
			m_LeaguePnl.SetPlayerRate(false);
		}
		// チェインではない
		else
		{
			// Deactivating its own object stops Unity from calling Update, so once hidden this
			// component does not show the countdown again.
			gameObject.SetActive(false);
			m_LeaguePnl.SetPlayerRate(true);
		}
	}
}
