/*
 * Shows the colosseum options bar: a ticket count, a total-win count, a battle chain counter and
 * four buttons. Open instantiates the prefab, runs Init, and stores the scene that the button
 * handlers check. Each button handler returns early while the scene's cover collider is enabled,
 * and otherwise raises its event. Dispose only starts a fade-out; EndAlpha raises DidDispose,
 * clears the events and destroys the object.
 */
using UnityEngine;
using System;

/// <summary>
/// ConsiumMain画面オプションUIクラス
/// </summary>
public class UIColosseumOption : MCView, System.IDisposable
{
	//= const ==================================================================
	private const int CHAIN_COUNTER_STOP = 999;
	
	//= events,properties ======================================================
	/// <summary>ルールボタン押下イベント</summary>
	public event System.Action DidRule;
	
	/// <summary>キャラ変更ボタン押下イベント</summary>
	public event System.Action DidChara;
	
	/// <summary>パーティ編集ボタン押下イベント</summary>
	public event System.Action DidEdit;
	
	/// <summary>チケットボタン押下イベント</summary>
	public event System.Action DidTicket;
	
	/// <summary>破棄イベント</summary>
	public System.Action DidDispose;
		
	/// <summary>ルールボタン</summary>
	public UIButton ButtonRule
	{
		get { return m_UIButton_Rule; }
	}

	/// <summary>キャラ変更ボタン</summary>
	public UIButton ButtonIconChange
	{
		get { return m_UIButton_Chara; }
	}

	/// <summary>デッキ変更ボタン</summary>
	public UIButton ButtonDeckChange
	{
		get { return m_UIButton_Perty; }
	}

	//= public =================================================================
	[SerializeField] 
	private UIButton m_UIButton_Rule;
	[SerializeField] 
	private UIButton m_UIButton_Chara;
	[SerializeField] 
	private UIButton m_UIButton_Perty;
	[SerializeField] 
	private UIButton m_UIButton_Ticket;
	[SerializeField] 
	private UILabel m_UILabel_Ticket;
 
	/// <summary>生成処理</summary>
	static public UIColosseumOption Open(SceneColosseum scene, int ticketNum)
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Colosseum/UIColLeagueOption")) as GameObject;
		UIColosseumOption inst = obj.GetComponent<UIColosseumOption>();
		// Init runs before sceneColosseum is set, so nothing in Init may use the scene; the button
		// handlers need it, so instances should come from Open.
		inst.Init(ticketNum);
		inst.sceneColosseum = scene;
		
		return inst;
	}
	
	/// <summary>インスタンス破棄</summary>
	public void Dispose()
	{
		// Nothing is destroyed here; destruction waits for the EndAlpha callback, so if AlphaOut
		// returns null the object stays.
		TweenAlpha tween = TweenAnim.AlphaOut(m_Panel, ColosseumDefine.LEAGUE_OPEN_DELAY, ColosseumDefine.LEAGUE_OPEN_DURATION);
		
		if (tween != null) {
			tween.eventReceiver = this.gameObject;
			tween.callWhenFinished = "EndAlpha";
		}
	}

	//= private,protected ======================================================
	private GameObject m_Panel;
	private SceneColosseum sceneColosseum;
	
	/// <summary>アルファアウト終了イベント</summary>
	private void EndAlpha()
	{
		if (DidDispose != null) {
			DidDispose();
			// Cleared right after it fires, so a second EndAlpha does not notify twice.
			DidDispose = null;
		}
		
		DidRule = null;
		DidChara = null;
		DidEdit = null;

		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>初期化</summary>
	private void Init(int ticketNum)
	{
		// The ticket label is a serialized field, so it can be set before the label lookup is
		// built.
		setTicketNum(ticketNum);

		this.InitInternalLabel(false);
		this.InitInternalSprite();

		// 対戦数

		// チュートリアルの場合は、チュートリアルから対戦数取得
		if (TutorialMng.Inst.IsExec())
		{
			// In the tutorial, the tutorial's battle count drives both the total label and the
			// chain counter. The counter is hidden once no battles remain.
			Labels["Label_TotalWin"].text = Localization.Localize("ACCESS_PROFILE_000", TutorialMng.Inst.Colosseum.GetBattleCount().ToString());
			if (TutorialMng.Inst.Colosseum.GetRestBattleCount() < 1) {
				Labels["Label_Battle"].transform.parent.gameObject.SetActive(false);
			} else {
				setChainLabel (TutorialMng.Inst.Colosseum.GetBattleCount());
			}
		}
		else
		{
			Labels["Label_TotalWin"].text = Localization.Localize("ACCESS_PROFILE_000", GameMng.Inst.ColosseumMng.TotalWinCount);

			// Outside a session, or with no joined league, the counter is hidden; otherwise it
			// shows that league's EventChain.
			if (!GameMng.Inst.ColosseumMng.InSession)
			{
				Labels["Label_Battle"].transform.parent.gameObject.SetActive (false);
			}
			else
			{
				ColosseumLeagueInfo info = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
				
				if (info != null) {
					setChainLabel (info.EventChain);
				}
				else {
					Labels["Label_Battle"].transform.parent.gameObject.SetActive(false);
				}
			}
		}

		// アニメーション
		m_Panel = transform.FindChild("Panel").gameObject;
		// m_Panel has to be found here, because Dispose fades it out later.
		TweenAnim.AlphaIn(m_Panel, ColosseumDefine.OPTION_OPEN_DELAY, ColosseumDefine.OPTION_OPEN_DURATION);
	}

	private void setChainLabel(int chain)
	{
		// A chain of 0 or 1, or a negative value, hides the counter.
		if (chain > 1)
		{
			// 表示は999まで
			if (chain > CHAIN_COUNTER_STOP) chain = CHAIN_COUNTER_STOP;
			
			Labels["Label_Battle"].text = chain.ToString();
		}
		else
		{
			// Hides the whole counter group by deactivating the label's parent.
			Labels["Label_Battle"].transform.parent.gameObject.SetActive(false);
		}
	}

	public void setTicketNum( int m_ticketNum )
	{
		m_UILabel_Ticket.text = m_ticketNum.ToString();
	}

	/// <summary>
	/// チュートリアルロック
	/// </summary>
	public void TutorialLock(TutorialDefine.ETutorialEvent tutorialEvent)
	{
		// Only eInColiseum leaves a button usable, the party button; every other event disables
		// all four.
		switch (tutorialEvent)
		{
		case TutorialDefine.ETutorialEvent.eInColiseum:

			m_UIButton_Rule.isEnabled = false;
			m_UIButton_Chara.isEnabled = false;
			m_UIButton_Perty.isEnabled = true;
			m_UIButton_Ticket.isEnabled = false;
			break;

		case TutorialDefine.ETutorialEvent.eSelectColiseum:

			m_UIButton_Rule.isEnabled = false;
			m_UIButton_Chara.isEnabled = false;
			m_UIButton_Perty.isEnabled = false;
			m_UIButton_Ticket.isEnabled = false;
			break;

		default:

			m_UIButton_Rule.isEnabled = false;
			m_UIButton_Chara.isEnabled = false;
			m_UIButton_Perty.isEnabled = false;
			m_UIButton_Ticket.isEnabled = false;
			break;
		}
	}

	/// <summary>ルールボタン</summary>
	private void onRule()
	{
		// 操作をブロックしている場合は中断
		if (sceneColosseum.getCoverColliderEnabled()) {
			return;
		}
		if (DidRule != null) {
			DidRule();
		}
	}

	/// <summary>キャラ変更ボタン</summary>
	private void onChara()
	{
		if (sceneColosseum.getCoverColliderEnabled()) {
			return;
		}
		if (DidChara != null) {
			DidChara();
		}
	}

	/// <summary>パーティ編集ボタン</summary>
	private void onParty()
	{
		if (sceneColosseum.getCoverColliderEnabled()) {
			return;
		}
		if (DidEdit != null) {
			DidEdit();
		}
	}

	/// <summary>
	/// Raises DidTicket under the same cover-collider guard.
	/// </summary>
	private void onTicket()
	{
		if (sceneColosseum.getCoverColliderEnabled()) {
			return;
		}
		if (DidTicket != null) {
			DidTicket();
		}
	}
}
