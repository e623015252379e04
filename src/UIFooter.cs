/*
 * Builds the home footer from a prefab with six menu buttons, ticket counts and info badges, and
 * slides it in or out with one TweenPosition. Open creates it and runs Init, which also sets the
 * static SharedInstance. Callers set the Did actions, which the private on handlers run only when
 * no slide is in progress. The static Try helpers find any live footer and do nothing when none
 * exists. In the tutorial, button states are polled every 0.3 seconds; otherwise the component is
 * disabled at Start. Dispose clears every action before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class UIFooter : MCView, System.IDisposable
{
	public System.Action    DidHunt             = null;
	public System.Action    DidColosseum        = null;
	public System.Action    DidBar              = null;
	public System.Action    DidDeadman          = null;
    public System.Action    DidCampaign         = null;
    public System.Action    DidAccess           = null;
    public System.Action    DidAnimEnd          = null;
	
	/// <summary>
	/// The tween's own from and to, saved in Init; Hide plays them swapped.
	/// </summary>
	private Vector3		    m_TpFrom            = Vector3.zero;
	private Vector3		    m_TpTo              = Vector3.zero;
	
	private enum EState {
		eNone = 0,
		eHide,
		eAppear,
	};
	/// <summary>
	/// Starts as eNone, so the first Disp or Hide always plays.
	/// </summary>
	private EState m_State;
	/// <summary>
	/// True from SetDisp until onAnimEnd; blocks every button handler and is what TryMoveCheck
	/// returns.
	/// </summary>
	private bool   m_isAnim;
	public static UIFooter SharedInstance;
	/// <summary>
	/// The index in this array is the index passed to GetEnableBtn, so the order matters.
	/// </summary>
	static string[] s_btnName  = {
		"Button_hunt",
		"Button_colosseum",
		"Button_bar",
		"Button_deadman",
		"Button_Campaign",
		"Button_access",
	};
	
	private float   m_pushedTime        = -1.0f;
	
	private BoxCollider[] buttonColliders;
	
	private UIFooterBtn FBtnHunt;
	private UIFooterBtn FBtnColosseum;
	private UIFooterBtn FBtnBar;
	private UIFooterBtn FBtnDeadman;
	private UIFooterBtn FBtnCampaign;
	private UIFooterBtn FBtnAccess;
	
	private	bool	m_isTutorial;
	
	private bool isValid {get{ return ! m_isAnim;}}
    
    /// <summary>
    /// UpdateTicket does nothing until Init sets this to true.
    /// </summary>
    public bool isUpdate { get; set; }

	public static UIFooter Open()
	{
		GameObject obj = Instantiate(MCSceneAssets.Load("Common/UI/UIFooter") as GameObject) as GameObject;
		UIFooter ret = obj.AddComponent<UIFooter>();
		ret.Init();
		return ret;
	}
	public void Dispose()
	{
		// デリゲートのクリア
		DidHunt      = null;
		DidColosseum = null;
		DidBar       = null;
		DidDeadman   = null;
        DidCampaign  = null;
        DidAccess    = null;
        DidAnimEnd   = null;
		// オブジェクトを破棄
		Destroy(gameObject);
	}
    public static void TryUpdateTicket()
    {
		UIFooter ins = FindObjectOfType(typeof(UIFooter)) as UIFooter;
		if( ins == null )
			return;
        ins.UpdateTicket();
    }
    
    public static void TryDisp()
    {
		UIFooter ins = FindObjectOfType(typeof(UIFooter)) as UIFooter;
		if( ins == null )
			return;
		ins.Disp();
    }

	public static void TryHide()
	{
		UIFooter ins = FindObjectOfType(typeof(UIFooter)) as UIFooter;
		if( ins == null )
			return;
		ins.Hide();
	}
	
	public static bool TryMoveCheck()
	{
		UIFooter ins = FindObjectOfType(typeof(UIFooter)) as UIFooter;
		if( ins == null )
			return false;
		// Returns false when no footer exists, so callers read that as "not sliding".
		return ins.m_isAnim;
	}
	// リソース読み込み完了して初期化可能になったら呼ばれる
	private void Init()
	{
		SharedInstance = this;

		InitInternalButton();
		InitInternalPSP2Cursor();
        // Saved for SetEnableCtrl, which rebuilds the list only when it is null.
        buttonColliders = transform.GetComponentsInChildren<BoxCollider>();
		
		m_isTutorial = TutorialMng.Inst.IsExec();
		if (m_isTutorial) {
			TutorialMng.Inst.Home.UpdateTutorialBtn();
		}

        // フッター各ボタンの処理を追加
		foreach(UIButtonMessage obj in Buttons.Values) {
			UIFooterBtn ub = obj.gameObject.AddComponent<UIFooterBtn>();
			ub.Init();
			if( !m_isTutorial ) {
				SetButtonEnable( obj.gameObject, true );
			} else {
				// During the tutorial each button is enabled only if its index in s_btnName is
				// allowed.
				SetButtonEnable( obj.gameObject, IsEnableByTutorial(obj.gameObject.name) );
			}
		}
		
		// 各ボタン
		FBtnHunt	 = Buttons["Button_hunt"].gameObject.GetComponent<UIFooterBtn>();
		FBtnColosseum= Buttons["Button_colosseum"].gameObject.GetComponent<UIFooterBtn>();
		FBtnBar      = Buttons["Button_bar"].gameObject.GetComponent<UIFooterBtn>();
		FBtnDeadman	 = Buttons["Button_deadman"].gameObject.GetComponent<UIFooterBtn>();
		FBtnAccess	 = Buttons["Button_access"].gameObject.GetComponent<UIFooterBtn>();
		FBtnCampaign = Buttons["Button_Campaign"].gameObject.GetComponent<UIFooterBtn>();
		
		// クエスト関連の更新（現在はHuntのみなので処理を一本化）
		int infoNum = QuestInfoMng.Inst.IsExistClearHuntQuest() ? 1 : 0;
		if( AppMng.Inst.NowScene == Define.EScene.eHome
		||  AppMng.Inst.NowScene == Define.EScene.eMission
		)
		{
			infoNum += QuestInfoMng.Inst.IsExistClearMissionQuest() ? 1 : 0;
		}
			
		FBtnBar.SetInfomark(infoNum);
		
		// キャンペーンマーク
		int infomark = 0;
		// A made team is enough; otherwise the loop stops at the first campaign quest in eClear.
		if( GameMng.Inst.PlayerInfo.Campaign.IsTeamMaked() ) {
			infomark = 1;
		} else {
			// キャンペーンクエストの完了数
			ArrayList allQuest = GameMng.Inst.PlayerInfo.Campaign.GetAllQuestAry();
			for( int i=0; i<allQuest.Count; ++i ) {
				QuestInfo quest = (QuestInfo)allQuest[i];
				if( quest.QuestState == QuestDefine.EState.eClear ) {
					infomark = 1;
					break;
				}
			}
		}
		FBtnCampaign.SetInfomark(infomark);
		
		foreach (UIButtonMessage btn in Buttons.Values) {
			UIButton   ubtn	= btn.gameObject.GetComponent<UIButton>();
			// Redraws each button's color after the enable changes above.
			ubtn.UpdateColor( ubtn.isEnabled, true );
		}		
				
		// 移動情報取得
		TweenPosition tp = base.transform.GetComponentInChildren<TweenPosition>();
		m_TpFrom = tp.from;
		m_TpTo   = tp.to;
        tp.eventReceiver		= this.gameObject;
        tp.callWhenFinished	    = "onAnimEnd";

        // アイコンマーク貼り付け
        tp.transform.FindChild("icon_mission").gameObject.AddComponent<UIFooterQuestIcon>();
        
        // 更新フラグ
        isUpdate = true;
		
		// Runs after isUpdate is set, so the first ticket and badge values are drawn.
		UpdateTicket();
	}
	
	private bool IsEnableByTutorial(string name)
	{
		// If the name is not found, index stays at the array length, 6, and that value is passed
		// to GetEnableBtn.
		int index = 0;
		for( ; index<s_btnName.Length; ++index) {
			if( string.Compare(name,s_btnName[index]) == 0 ) {
				break;
			}
		}
		return TutorialMng.Inst.Home.GetEnableBtn(index);
	}
	
	private void SetButtonEnable(GameObject obj, bool isEnable)
	{
		obj.GetComponent<UIButton>().SetEnable(isEnable);
	}
	
	private void SetDisp(bool bDisp)
	{
		EState state = bDisp ? EState.eAppear : EState.eHide;
		// Asking for the state it is already in neither replays nor blocks input; a new state
		// restarts the tween and sets m_isAnim.
		if (m_State == state) {
			return;
		}
		m_State = state;
		
		TweenPosition tp = base.transform.GetComponentInChildren<TweenPosition>();
		if( bDisp ) {
			tp.from  = m_TpFrom;
			tp.to    = m_TpTo;
		} else {
			tp.from = m_TpTo;
			tp.to = m_TpFrom;
		}
		tp.enabled = true;
		tp.Reset();
		tp.Play(true);
		m_isAnim = true;

	}
	public void Disp()
	{
		SetDisp(true);
	}
	public void Hide()
	{
		SetDisp(false);
	}
                  
    /// <summary>
    /// Turns every button collider on or off, then redraws the campaign badge, and reapplies the
    /// tutorial rules while the tutorial is not over.
    /// </summary>
    public void SetEnableCtrl(bool isCtrl)
    {
        if( buttonColliders == null)
            buttonColliders = transform.GetComponentsInChildren<BoxCollider>();
        
        foreach(BoxCollider col in buttonColliders) {
            col.enabled = isCtrl;
        }
		setCampaignButton();
		
		if( ! TutorialMng.Inst.IsEnd ) {
			TutorialMng.Inst.Home.UpdateTutorialBtn();
			foreach (UIButtonMessage btn in Buttons.Values) {
				SetButtonEnable( btn.gameObject, IsEnableByTutorial(btn.gameObject.name) );
			}
		}
	}

    public void UpdateTicket()
    {
        if( isUpdate == false)      return;

		// Hunt and colosseum show ticket counts; deadman and access only show or hide a badge from
		// their counts.
		FBtnHunt.SetTicketNum(GameMng.Inst.PlayerInfo.Value.HuntTicket);
		FBtnColosseum.SetTicketNum(GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
		FBtnDeadman.SetInfomark(CheckDeadMan());
		FBtnAccess.SetInfomark(CheckAccess());
		setCampaignButton();
		return;
    }
	
	private void setCampaignButton()
    {
        // Outside the tutorial, before the campaign tutorial flag is set, the badge is set to 1
        // unless the campaign is open and started or is collected or closed and unread; this
        // branch never hides it.
        if(! m_isTutorial && ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCampaign) == false)
        {
            PlayerCampaignInfo campInfo = GameMng.Inst.PlayerInfo.Campaign;
            bool            bGray = false;
            if(     campInfo.IsExist
	        	&&	campInfo.State == CampaignDefine.EState.eOpen
	            &&	campInfo.PlayerState == CampaignDefine.EPlayerState.eStart
              ) {
        		bGray = true;
	        }
        	if( campInfo.IsExist ) {
                if(    campInfo.State == CampaignDefine.EState.eCollect
                   ||  campInfo.State == CampaignDefine.EState.eClose
                   ) {
               		if( campInfo.IsCloseRead == false ) {
        				bGray = true;
	               	}
                }
            }
            if(bGray == false) FBtnCampaign.SetInfomark( 1 );
        }else{
            PlayerCampaignInfo campInfo = GameMng.Inst.PlayerInfo.Campaign;
            // Here only an unread collected or closed campaign clears bGray. While
            // RecentMng.CampaignId is 0, any other state disables the campaign button.
            bool            bGray = true;
        	if( campInfo.IsExist ) {
                if(    campInfo.State == CampaignDefine.EState.eCollect
                   ||  campInfo.State == CampaignDefine.EState.eClose
                   ) {
               		if( campInfo.IsCloseRead == false ) {
        				bGray = false;
	               	}
                }
            }
            
            // チュートリアル中のキャンペーンボタンを使用不可に
            if(GameMng.Inst.RecentMng.CampaignId == 0 )
            {
        		foreach (UIButtonMessage btn in Buttons.Values) {
        			if( string.Compare(btn.gameObject.name, "Button_Campaign") == 0 && bGray == true ) {
        				SetButtonEnable( btn.gameObject, false );
        			}
        		}
            }
        }
    }
	
	/// <summary>
	/// Returns 0 to 2: one for a pending scrap tutorial at or above the scrap level, one for an
	/// available equipment mix tutorial.
	/// </summary>
	private int CheckDeadMan()
	{
		int result = 0;
		// スクラップチュートリアルやってない && レベルが全職ブック解放レベルを超えた
		if(     !ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ZALDENEX.ETutorial.eCardScrap)
		    &&   GameMng.Inst.PlayerInfo.Level >= GameMng.Inst.GetRestriction(ZALDENEX.Net.LevelDefine.RESTRICTION_ID_EQ_SCRAP_LV_MIN) 
		)
		{
			++result;
		}

		if(    GameMng.Inst.PlayerInfo.Equip.IsEnabledEquipMixTutorial() == true
		)
		{
			++result;
		}
		return result;
	}

	private int CheckAccess()
	{
		// Sum of the pending friend, trade request and trade answer counts; any total above 0
		// shows the access badge.
		return GameMng.Inst.PlayerInfo.FriendRequestCount
			+ GameMng.Inst.PlayerInfo.TradeRequestCount
			+ GameMng.Inst.PlayerInfo.TradeAnswerCount
			;
	}
	
	void Start()
	{
		if( m_isTutorial ) {
			// First poll after 0.1 s, then every 0.3 s; outside the tutorial the component is
			// disabled instead.
			InvokeRepeating("UpdateTutorial", 0.1f, 0.3f);
		} else {
			enabled = false;
		}
	}
	
	// チュートリアルで使用
	private void UpdateTutorial()
	{
		TutorialMng.Inst.Home.UpdateTutorialBtn();
		
		foreach (UIButtonMessage btn in Buttons.Values) {
			SetButtonEnable( btn.gameObject, IsEnableByTutorial(btn.gameObject.name) );
		}
	}
    
    public void     setPushedTime()	{
	    m_pushedTime    = Time.time;
    }
    public float    getPushedTime() {
        return m_pushedTime;
    }

	private void onAnimEnd() {
		// Cleared before DidAnimEnd runs, so a handler there can start a new slide or accept a
		// tap.
		m_isAnim = false;
        if(    this.DidAnimEnd != null )
	        this.DidAnimEnd();
	}
    private void onHunt()
    {
		// Taps during a slide are dropped. Otherwise the tap time is recorded and generations 0
		// and 1 are collected before the action runs; the other handlers below follow the same
		// steps.
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidHunt != null )
	        this.DidHunt();
    }
    private void onColosseum()
    {
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidColosseum != null )
	        this.DidColosseum();
    }
    private void onBar()
    {
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidBar != null )
	        this.DidBar();
    }
    private void onDeadman()
    {
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidDeadman != null )
	        this.DidDeadman();
    }
    private void onCampaign()
    {
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidCampaign != null )
	        this.DidCampaign();
    }
	private void onAccess()
	{
		if (!isValid) return;
		setPushedTime();
		System.GC.Collect(1);
        if(    this.DidAccess != null )
	        this.DidAccess();
	}
}
