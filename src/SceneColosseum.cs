/*
 * Runs the colosseum screen. Start stops the intro tweens, attaches the info bar, and loads the
 * background atlas followed by the character icons. The CheckInitEnd coroutine waits for both
 * loads, replays the tweens and starts Init. Init then shows either league selection (title bar,
 * option menu, panel) or the rival list with the grade display, depending on tutorial progress and
 * whether a card battle is pending. Joining a league runs a chain of checks in which each step
 * calls the next only when it passes, ending in a join request. coverCollider is switched on at
 * entry and off again when dialogs close or the option menu is disposed.
 */
using UnityEngine;
using System.Collections;

public class SceneColosseum : SceneBase
{

	// 情報表示時間
	private static readonly float INFORMATION_WAIT = 1.0f;

	// ステップ
	private enum EStep
	{
		/// <summary>
		/// In eWait, Update does nothing. In eTutorial, it polls the tutorial popup every frame and
		/// either shows the next page or hides it.
		/// </summary>
		eWait = 0,
		eTutorial,
	}

	[SerializeField] private GameObject UIGameObject;
	[SerializeField]
	private GameObject m_TweenBase = null;
	/// <summary>
	/// Filled and stopped in Start, then played by CheckInitEnd once both loads finish. It is null
	/// until Start runs.
	/// </summary>
	private UITweener[] m_TweenerAry = null;

	private UIInfobar	m_UIInfobar = null;
	private EStep		m_Step		= EStep.eWait;

	/// <summary>
	/// Set by EntryLeague. CheckTicket, CheckDeckCardNum, CheckEntryEnable and EntryLeague_Last all
	/// read it, so the check chain only works after EntryLeague has stored a league.
	/// </summary>
	private ColosseumLeagueBase	m_EntryLeagueInfo	= null;

	[SerializeField]
	private ColosseumPanelRoot	m_PanelBase = null;

	/// <summary>
	/// Enabled in EntryLeague. It is disabled by the OK and No paths of the dialogs, by the Yes
	/// path of the ticket dialog, and by the dispose callback that SetOption attaches.
	/// </summary>
	[SerializeField]
	private BoxCollider coverCollider;

	/// <summary>
	/// Blocks repeat presses of BtnCharSelect. It is cleared when the icon request fails or when
	/// the scene-change callback fires.
	/// </summary>
	private bool m_IconListLoadWait = false;
	
	[SerializeField]
	private AtlasLoader m_AtlasLoader = null;
	
	/// <summary>
	/// CheckInitEnd keeps yielding until both this flag and m_IsLoadBG are true.
	/// </summary>
	bool m_IsLoadChara = false;		// キャラクター読込み
	bool m_IsLoadBG = false;		// BG読み出し
	/// <summary>
	/// Set at the end of Init on both the tutorial and normal paths. BtnReturn ignores presses
	/// until then.
	/// </summary>
	bool m_bInit = false;
	
	[SerializeField]
	private UIButtonMessage m_ButtonRanking = null;
	
	[SerializeField]
	private UISprite	m_BtnRankingTxt = null;

	//--
	public static void GoToColosseum()
	{
		// Reloads the colosseum scene once the colosseum data request returns, whatever its
		// result. Start and Init then run again with the fresh data. CheckState's closing dialog
		// uses this.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet( false, (success)=>
		{
			AppMng.Inst.SetNextScene( Define.EScene.eColosseum, 0.3f, 0.1f, 0.3f, null, true );
		});
	}

	public static void GoToColosseum( System.Action didEnd )
	{
		// Calls didEnd only when the request succeeds. This overload does not change the scene.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumGet( false, (success)=>
		{
			if( !success )
			{
				return;
			}

			if( didEnd != null )
			{
				didEnd();
			}
		});
	}

	//------------------------------------------------------------------------------
	//	リーグに参加
	//------------------------------------------------------------------------------
	public void	EntryLeague( ColosseumLeagueBase leagueInfo )
	{
		// Stores the chosen league for every later check step and blocks input behind
		// coverCollider while the checks and dialogs run.
		m_EntryLeagueInfo		= leagueInfo;
		//
		//コライダー
		coverCollider.enabled = true;

		// During the tutorial, all checks and the join request are skipped and the panel goes
		// straight to its entry animation.
		if(    !TutorialMng.Inst.IsEnd )
		{
			UIColosseumTutorial.Inst.Invalid();
			SetTitle(false);
			m_PanelBase.EntryLeague( m_EntryLeagueInfo );
		}
		else
		{
			EntryLeague_CheckState();
		}
	}

	//------------------------------------------------------------------------------
	//	スケール完了
	//------------------------------------------------------------------------------
	public void	ScaleEnd()
	{
		// Switches from league selection to battle view. It opens the rival list for the joined
		// league, disposes the option menu (whose dispose callback turns coverCollider off), and
		// shows the grade.
		OpenRivalList( true, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo() );
		option =SetOption(false);
		SetPlayerGrade( true, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo() );

		// In the tutorial, this shows the next popup and hands control to Update's polling.
		if(    !TutorialMng.Inst.IsEnd )
		{
			UIColosseumTutorial.Inst.Display(true);
			m_Step	= EStep.eTutorial;
		}
	}

	//------------------------------------------------------------------------------
	//	交換用メインページ
	//------------------------------------------------------------------------------
	public void WebView_Rule()
	{
		// Fetches the medal shop list and moves to the medal exchange scene only when the fetch
		// succeeds.
		GameMng.Inst.MedalMng.ReqMedalGetMedalShopList( ( success ) =>
		{
			if( !success )
			{
				return;
			}

			// ルール表示:交換所シーンへ
			AppMng.Inst.SetNextScene( Define.EScene.eMedalExchange, 0.3f, 0.1f, 0.3f );
		});
	}

	//------------------------------------------------------------------------------
	//	報酬一覧
	//------------------------------------------------------------------------------
	public void WebView_Reward( ColosseumLeagueInfo info )
	{
		// Opens the reward page with the league's colosseum ID and index as URL values.
		UIWebView.Open( WebViewDefine.URL.Colosseum_Reward, new UIWebView.UrlValue( info.ColosseumID, info.Index )  );
	}

	//------------------------------------------------------------------------------
	//	対戦
	//------------------------------------------------------------------------------
	public void StartBattle( ColosseumRivalInfo rivalInfo, System.Action<bool> didEnd=null )
	{
		// The tutorial path sends no battle request. It adds the rival's points as bonus and loads
		// tutorial battle data for that rival. In the callback it advances the tutorial battle
		// count and switches scene even when loading failed, and reports the result to didEnd.
		if(    !TutorialMng.Inst.IsEnd )
		{
			View_NowLoading.SharedInstance.IsVisibleLock = true;//ロックをつける
			TutorialMng.Inst.Colosseum.AddBonusPoint( rivalInfo.Point );
			TutorialMng.Inst.Colosseum.Load( rivalInfo.PlayerID, (success) =>
			{
				SoundMng.Inst.BGM.Stop(false);
				TutorialMng.Inst.Colosseum.SetBattleIdx();//バトル回数進める
				GameMng.Inst.ColosseumMng.SetBattleRivalInfo( rivalInfo );
				GameMng.Inst.isColosseumBattle = true;
				AppMng.Inst.SetNextScene( Define.EScene.eCardBattle, 0.3f, 0.1f, 0.3f );

				View_NowLoading.SharedInstance.ForceVisibleOff();
				if( didEnd != null )
				{
					didEnd( success);
				}
			});
			return;
		}

		// Outside the tutorial, GoToBattle runs only in the eFirst or eSecond states. In eHalfTime
		// or eClose, didEnd receives false.
		CheckState( ()=>
		{
			GoToBattle( rivalInfo, didEnd );
		}, didEnd );
	}

	//--
	public bool CheckOtherUserUse()
	{
		// Walks the arena deck by index and returns true at the first card that IsUsedCard
		// reports. For example, in a 3-card deck where index 1 is used, it stops after two checks.
		DeckInfo deckInfo	= GameMng.Inst.PlayerInfo.Deck.GetDeckByType(PlayerDeckInfo.EDeckType.eArena);
		int deckNum			= deckInfo.DeckNum;
		CardInfo cardInfo	= null;
		for( int i=0; i<deckNum; ++i )
		{
			cardInfo	= deckInfo.GetCardByIdx( i );
			if( GameMng.Inst.ColosseumMng.IsUsedCard( cardInfo ) )
			{
				return true;
			}
		}
		return false;
	}

	public bool getCoverColliderEnabled(){
		return coverCollider.enabled;
	}

	//------------------------------------------------------------------------------
	//	スタート
	//------------------------------------------------------------------------------
	private GameObject uiTweenerRootObj;

	void Start () 
	{
		Debug.LogWarning("SceneCollosem.cs START");

		GraphicsMng.Inst.ClearCardTexLoader();
		GraphicsMng.Inst.SetCountMax(1);

		// Root that PlayTweenAnim and StopTweenAnim scan. It must be set before either of them is
		// called.
		uiTweenerRootObj = GameObject.Find("UI Colosseum/Camera/Anchor/Panel");

		// UITweenerがついているオブジェクトを非表示にしておく
		m_TweenerAry = m_TweenBase.GetComponentsInChildren<UITweener>();
		// The tweens are held still until loading ends, so nothing animates over an unloaded
		// background.
		foreach( UITweener tweener in m_TweenerAry )
		{
			TweenAnim.Stop( tweener );
		}

		// The info bar's return button calls BtnReturn by its method name, so renaming BtnReturn
		// silently breaks the button.
		m_UIInfobar = UIInfobar.Attach( INFO_BAR, GameObject.Find("UI Colosseum/Camera/Anchor/Panel") );
		m_UIInfobar.Init(true);
		m_UIInfobar.SetBntFunction( gameObject, "BtnReturn" );
		
		// BG
		m_AtlasLoader.Load(PrefabRoot.UIAreanaBG, (success)=>
		{
			// A failed background load raises a fatal error and never sets m_IsLoadBG, so
			// CheckInitEnd keeps waiting.
			if(!success)
			{
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.Fatal );
				return;
			}
			
			m_IsLoadBG = true;
			
			// チャラロード
			ZALDENEXApp.SharedInstance.CharaAssets.LoadIcon( ()=>
			{
				// リソースを登録直しているので、カードのテクスチャロードし直す。
				GraphicsMng.Inst.ClearCardTexLoader();
				
				// The icon load starts only after the background succeeds, so the two loads run
				// one after the other, not in parallel.
				m_IsLoadChara = true;
			});
		});

		// Preloads the ranking window so that OnRankingWindowOpen can open it.
		RankingWnd.Load();
		
		StartCoroutine( "CheckInitEnd" );
	}

	//------------------------------------------------------------------------------
	//	アップデート
	//------------------------------------------------------------------------------
	void Update ()
	{
		switch(m_Step)
		{
		case EStep.eWait:
			break;
		case EStep.eTutorial:
			if(UIColosseumTutorial.Inst.IsEnd())
			{
				// IsNext keeps the step in eTutorial and shows the next page. Otherwise the popup
				// is hidden and Update goes idle.
				if(UIColosseumTutorial.Inst.IsNext())
				{
					UIColosseumTutorial.Inst.Display(true);
					m_Step	= EStep.eTutorial;
				}
				else
				{
					UIColosseumTutorial.Inst.Display(false);
					m_Step	= EStep.eWait;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Because the condition is checked after the yield, this always waits at least one frame, even
	/// if both loads are already done.
	/// </summary>
	IEnumerator CheckInitEnd()
	{
		// キャラロード待ち
		do
		{
			yield return null;
		}while( !m_IsLoadChara || !m_IsLoadBG);
		
		foreach( UITweener tweener in m_TweenerAry )
		{
			TweenAnim.Play( tweener, true );
		}
		
		StartCoroutine( Init() );
	}

	IEnumerator Init()
	{
		// Collects generations 0 and 1 before the UI is built.
		System.GC.Collect(1);
			
		// BGM Play
		SoundMng.Inst.BGM.Play( SoundDefine.BGM.Colosseum );
	
		InitInformation();
				
		bool isRivalList	= false;
		bool isTutorial		= !TutorialMng.Inst.IsEnd;
		if( isTutorial )
		{
			UIColosseumTutorial.Create();
			TutorialMng.Inst.Colosseum.Init();
			m_UIInfobar.BtnInvalid();
			
			// Before the colosseum-select tutorial event is done, only league selection is shown.
			// After it, the rival list appears if a card battle is pending, and the popup appears
			// only once the tutorial battle has ended.
			if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialEvent.eSelectColiseum ) )
			{
				isRivalList = false;
				UIColosseumTutorial.Inst.Display(true);
				m_Step	= EStep.eTutorial;
			}
			else
			{
				isRivalList = GameMng.Inst.ColosseumMng.IsCardBattle();
				bool isDisp = TutorialMng.Inst.Colosseum.IsBattleEnd();
				UIColosseumTutorial.Inst.Display( isDisp );
				m_Step	= EStep.eTutorial;
			}
			// The ranking button stays disabled throughout the tutorial.
			m_ButtonRanking.SetEnable(false);
		}
		else
		{
			isRivalList		= GameMng.Inst.ColosseumMng.IsCardBattle();
		}

		UIColosseumTitleBar.Open( isTutorial );
		// The title bar was just opened at 321, so SetTitle(true) finds it and does nothing.
		// SetTitle(false) switches it to player-list mode for the rival list.
		SetTitle(!isRivalList,isTutorial);

		// The league panel is built only for league selection. The option menu goes with the
		// panel, and the grade goes with the rival list.
		if( !isRivalList )
		{
			m_PanelBase.Init();
		}
		option =SetOption(!isRivalList);
		SetPlayerGrade( isRivalList, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo() );
		OpenRivalList( isRivalList );

		TweenAnim.AlphaIn( m_ButtonRanking.gameObject, ColosseumDefine.OPTION_OPEN_DELAY, ColosseumDefine.OPTION_OPEN_DURATION );
		TweenAnim.AlphaIn( m_BtnRankingTxt.gameObject,   ColosseumDefine.OPTION_OPEN_DELAY, ColosseumDefine.OPTION_OPEN_DURATION );

		// チュートリアル中は、ボタンアクションが効かないのでこのタイミングでフェードイン
		if( isTutorial == true)
		{
			m_bInit = true;
			AppMng.Inst.ManualFadeInAndLoadingL();
			yield break;//ここで終了
		}

		// バトルから戻ってきた場合はView出さない
		if( AppMng.Inst.PreScene != Define.EScene.eCardBattle )
		{
			if(    GameMng.Inst.ColosseumMng.State != ColosseumDefine.EState.eClose )//開催中
			{
				if( GameMng.Inst.PlayerInfo.IsDeathRank ) // 降格
				{
					UIEvent.Open( new EventSimpleInfo( "ICON_NAME_0f000007", "COLISEUM_EVENT_02", string.Empty, false, 1, EventStageDefine.EPos.eLeft ), true );
				}
				else
				{
					UIEvent.Open( new EventSimpleInfo( "ICON_NAME_0f000007", "COLISEUM_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft ), true );
				}
			}
			else //メンテ
			{
				UIEvent.Open( new EventSimpleInfo( "ICON_NAME_0f000007", "COLISEUM_EVENT_01", string.Empty, false, 1, EventStageDefine.EPos.eLeft ), true );
			}
		}

		// 強制終了用コマンド
		AndroidHardButton	ab	= gameObject.AddComponent<AndroidHardButton>();
		ab.DidBack				+= delegate()
		{
			BtnReturn();
		};
		ab.Back_LinkObject		= GameObject.Find("Button_Back");

		//フィールドメンテナンスチェック
		AppMng.Inst.CheckMaintenanceEmergency();

		System.GC.Collect(1);

		// Set just before the fade-in, so back presses are accepted once the screen becomes
		// visible.
		m_bInit = true;
		AppMng.Inst.ManualFadeInAndLoadingL();
		yield return null;

	}

	#region TweenAnim使用ロジック
	/// <summary>
	/// Searches the cached panel for tweeners on every call, so tweeners added later are included.
	/// </summary>
	private void PlayTweenAnim() {
		UITweener[] tweenerAry = uiTweenerRootObj.GetComponentsInChildren<UITweener>();
		foreach ( UITweener tweener in tweenerAry)  {

			TweenAnim.Play( tweener, true);
		}
	}

	private void StopTweenAnim() {
		UITweener[] tweenerAry = uiTweenerRootObj.GetComponentsInChildren<UITweener>();
		foreach ( UITweener tweener in tweenerAry)  {
			TweenAnim.Stop( tweener );
		}
	}
	#endregion

	#region 情報表示

	/// <summary>
	/// Routes the character slide's finish to CharaSlideEnd by method name, which starts the
	/// delayed info message.
	/// </summary>
	void InitInformation()
	{
		GameObject charaAnchor	= GameObject.Find("Chara_Anchor/chara01");
		TweenPosition tp		= charaAnchor.GetComponent<TweenPosition>();
		
		tp.eventReceiver		= gameObject;
		tp.callWhenFinished		= "CharaSlideEnd";
	}

	void CharaSlideEnd()
	{
		// 情報表示開始
		if( m_UIInfobar != null )
		{
			StartCoroutine( StartInformation() );
		}

	}

	IEnumerator StartInformation()
	{
		// アニメーション完了後、時間を置いて表示する。
		yield return new WaitForSeconds( INFORMATION_WAIT );
		m_UIInfobar.SetInformation( "RECENT_FIX_MESSAGE_002" , true);
	}

	#endregion


	#region UI

	/// <summary>
	/// Same pattern as SetOption, SetPlayerGrade and OpenRivalList: find the single instance in the
	/// scene; hide disposes it or changes its mode; show creates it only when it is missing, so
	/// repeated calls do not duplicate it.
	/// </summary>
	private void SetTitle( bool isDisp, bool isTutorial=false )
	{
		UIColosseumTitleBar obj	= GameObject.FindObjectOfType(typeof(UIColosseumTitleBar)) as UIColosseumTitleBar;
		if( !isDisp )
		{
			if( obj != null )
			{
				obj.SetPlayerList();
			}
			return;
		}

		// 指定はあるときはスルー
		if( obj != null )
		{
			return;
		}

		UIColosseumTitleBar.Open( isTutorial );
	}

	/// <summary>
	/// Returns the menu instance, or null when hiding with none open. Hiding assigns DidDispose
	/// with =, which replaces any earlier handler.
	/// </summary>
	private UIColosseumOption SetOption( bool isDisp )
	{
		UIColosseumOption opt	= GameObject.FindObjectOfType(typeof(UIColosseumOption)) as UIColosseumOption;
		if( !isDisp )
		{
			if( opt == null )
			{
				return null;
			}

			opt.DidDispose	= ()=>
			{
				coverCollider.enabled = false;
			};
			opt.Dispose();
			return opt;
		}

		// 指定はあるときはスルー
		if( opt != null )
		{
			return opt;
		}
		
		// Opened with the current ticket count. Each event forwards to the matching Btn method on
		// this scene.
		opt	= UIColosseumOption.Open( this, GameMng.Inst.PlayerInfo.Value.ColosseumTicket );
		opt.DidRule			+= delegate()
		{
			BtnRule();
		};
		opt.DidChara		+= delegate() 
		{
			BtnCharSelect();
		};
		opt.DidEdit			+= delegate() 
		{
			BtnPartyEdit();
		};
		opt.DidTicket		+= delegate() 
		{
			BtnBuyTicket( opt );
		};

		if( !TutorialMng.Inst.IsEnd )
		{
			// The current tutorial step is cast to a tutorial event to lock the menu's buttons.
			opt.TutorialLock( (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Colosseum.TutorialStep );
		}

		return opt;
	}

	private void SetPlayerGrade( bool isDisp, ColosseumLeagueInfo info )
	{
		UIColosseumGrade grade	= GameObject.FindObjectOfType(typeof(UIColosseumGrade)) as UIColosseumGrade;
		if( !isDisp )
		{
			if( grade == null )
			{
				return;
			}
			grade.Dispose();
			return;
		}

		// 指定はあるときはスルー
		if( grade != null )
		{
			return;
		}

		UIColosseumGrade.Open( info );
	}

	/// <summary>
	/// A null leagueInfo makes the list fall back to the joined league.
	/// </summary>
	private void OpenRivalList( bool isEnable, ColosseumLeagueInfo leagueInfo=null )
	{
		UIColMatchingList obj	= GameObject.FindObjectOfType( typeof(UIColMatchingList) ) as UIColMatchingList;
		if( !isEnable )
		{
			if( obj != null )
			{
				obj.Dispose();
			}
			return;
		}

		// 指定はあるときはスルー
		if( obj != null )
		{
			return;
		}

		obj	= UIColMatchingList.Open( leagueInfo );
		// A rival chosen in the list starts a battle through StartBattle, with the list's
		// completion callback passed along.
		obj.DidEnter	+= delegate(ColosseumRivalInfo info, System.Action<bool> didEnd)
		{
			StartBattle( info, didEnd );
		};
	}
	#endregion

	#region 判定

	/// <summary>
	/// eFirst and eSecond pass. eHalfTime and eClose show a dialog whose OK reloads the colosseum,
	/// and report false to didNG. Any other state calls neither callback.
	/// </summary>
	private void CheckState( System.Action didOK, System.Action<bool> didNG=null )
	{
		switch( GameMng.Inst.ColosseumMng.State )
		{
		case ColosseumDefine.EState.eFirst:
		case ColosseumDefine.EState.eSecond:
			didOK();
			break;

		case ColosseumDefine.EState.eHalfTime:
		case ColosseumDefine.EState.eClose:
			OpenOKDialog( "SYSTEMPOP_COLISEUM_SYSTEM_01", GoToColosseum );
			if( didNG != null )
			{
				didNG(false);
			}
			break;
		}
	}

	private void CheckTicket( System.Action didOK )
	{
		bool isPass	= false;
		// Passes when tickets are above zero. With zero or fewer, it passes only when re-entering
		// the already joined league that still has Least above zero. For example, with 0 tickets,
		// the joined index 2 and Least 1: entering league 2 passes, while entering league 3 opens
		// the ticket dialog.
		if( GameMng.Inst.PlayerInfo.Value.ColosseumTicket <= 0 )
		{
			ColosseumLeagueInfo beforeInfo	= GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			if( beforeInfo != null )
			{
				if( beforeInfo.Index == m_EntryLeagueInfo.Index && 
					beforeInfo.Least > 0 )
				{
					isPass	= true;
				}
				else
				{
					isPass	= false;
				}
			}
			else
			{
				isPass	= false;
			}
		}
		else
		{
			isPass	= true;
		}

		if( isPass )
		{
			didOK();
		}
		else
		{
			OpenOkTicketDialog( "SYSTEMPOP_COLISEUM_START_03" );
		}
	}

	private void CheckDeckCardNum( System.Action didOK )
	{
		DeckInfo deckInfo	= GameMng.Inst.PlayerInfo.Deck.ArenaDeck;
		// Under an active rule, the deck size must lie within the rule's range for this league's
		// name index. For example, with min 20 and max 30, sizes 19 or 31 fail and 25 passes. A
		// rule whose max is below its min rejects every deck.
		if( GameMng.Inst.ColosseumMng.isRuleActive )
		{
			int	nameIdx					= m_EntryLeagueInfo.NameIndex;
			ColosseumRuleInfo ruleInfo	= GameMng.Inst.ColosseumMng.ActiveInfo;
			ColosseumRuleInfo.RuleDetail detail	= ruleInfo.GetRuleAtNameIdx( nameIdx );

			if( deckInfo.DeckNum < detail.CardNumMin )
			{
				OpenOKDialog( "SYSTEMPOP_COLISEUM_START_01" );
			}
			else if( detail.CardNumMax < deckInfo.DeckNum )
			{
				OpenOKDialog( "SYSTEMPOP_COLISEUM_START_01" );
			}
			else if( detail.CardNumMax < detail.CardNumMin )
			{
				OpenOKDialog( "SYSTEMPOP_COLISEUM_START_01" );
			}
			else
			{
				didOK();
			}
			return;
		}

		// With no active rule, any non-empty arena deck passes.
		if( deckInfo.DeckNum != 0 )
		{
			didOK();
			return;
		}

		OpenOKDialog( "SYSTEMPOP_COLISEUM_SYSTEM_03" );
	}

	private void CheckOtherUserUse( System.Action didOK )
	{
		if( CheckOtherUserUse() )
		{
			// Blocks entry while any arena deck card is reported as used.
			OpenOKDialog( "SYSTEMPOP_COLISEUM_SYSTEM_04" );
			return;
		}
			
		didOK();
	}

	private void CheckEntryEnable( System.Action didOK )
	{
		if( m_EntryLeagueInfo.IsEntryEnable() )
		{
			didOK();
			return;
		}

		OpenOKDialog( "SYSTEMPOP_COLISEUM_START_01" );
	}

	private void CheckWarning( System.Action didOK )
	{
		// Yes continues the chain; No only closes the dialog and turns coverCollider off.
		if( GameMng.Inst.ColosseumMng.IsEntryWarning() )
		{
			OpenYesNoDialog( "SYSTEMPOP_COLISEUM_SYSTEM_00", didOK );
			return;
		}

		didOK();
	}

	private void CheckFirstEntry( System.Action didOK )
	{
		// Asks for confirmation only when the player has no current entry.
		if( !GameMng.Inst.ColosseumMng.IsEntry() )
		{
			OpenYesNoDialog( "SYSTEMPOP_COLISEUM_START_00", didOK );
			return;
		}
			
		didOK();
	}
	#endregion

	#region 判定使用部分：リーグ参加

	/// <summary>
	/// Each step passes the next one as its continuation. A failed step opens a dialog and the
	/// chain ends there, so the join request goes out only after every check passes. Reordering the
	/// steps changes which dialog the player sees first.
	/// </summary>
	private void EntryLeague_CheckState()
	{
		CheckState( EntryLeague_CheckTicket );
	}

	//--
	private void EntryLeague_CheckTicket()
	{
		CheckTicket( EntryLeague_CheckDeckCardNum );
	}

	//--
	private void EntryLeague_CheckDeckCardNum()
	{
		CheckDeckCardNum( EntryLeague_CheckOtherUserUse );
	}

	//--
	private void EntryLeague_CheckOtherUserUse()
	{
		CheckOtherUserUse( EntryLeague_CheckEntryEnable );
	}

	//--
	private void EntryLeague_CheckEntryEnable()
	{
		CheckEntryEnable( EntryLeague_CheckWarning );
	}

	//--
	private void EntryLeague_CheckWarning()
	{
		CheckWarning( EntryLeague_CheckFirstEntry );
	}

	//--
	private void EntryLeague_CheckFirstEntry()
	{
		CheckFirstEntry( EntryLeague_Last );
	}

	//--
	private void EntryLeague_Last()
	{
		// On success, the title switches to player-list mode and the panel plays its entry for the
		// stored league.
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumJoin( m_EntryLeagueInfo.ColosseumID, m_EntryLeagueInfo.Index, (success)=>
		{
			if( success )
			{
				SetTitle(false);
				m_PanelBase.EntryLeague( m_EntryLeagueInfo );
			}
		});
	}
	#endregion

	#region ダイアログ
	/// <summary>
	/// OK disposes the dialog and turns coverCollider off before running the continuation, so the
	/// continuation sees input unblocked.
	/// </summary>
	private void OpenOKDialog( string key, System.Action didOK=null)
	{
		Dialog_SystemOk dialog	= Dialog_SystemOk.Open( key, true, true, true );
		dialog.DidOk += ()=>
		{
			dialog.Dispose();
			coverCollider.enabled = false;
			if( didOK != null )
			{
				didOK();
			}
		};
	}

	private void OpenYesNoDialog( string key, System.Action didOK=null )
	{
		Dialog_SystemYesNo dialog	= Dialog_SystemYesNo.Open( key, true, true, false );

		// Yes leaves coverCollider on, because the chain continues.
		dialog.DidYes	+= delegate()
		{
			dialog.Dispose();
			if( didOK != null )
			{
				didOK();
			}
		};	
		dialog.DidNo	+= delegate()
		{
			dialog.Dispose();
			coverCollider.enabled = false;
		};
	}
	private void OpenOkTicketDialog( string key )
	{
		Dialog_SystemYesNo dialog = Dialog_SystemYesNo.Open(key, true, true, false);
		// The Yes button is switched to a buy button. Pressing it opens the ticket shop for the
		// stored option menu.
		dialog.switchButton( Dialog_SystemYesNo.ButtonType.Buy );
		
		dialog.DidNo	+= delegate()
		{
			dialog.Dispose();
			coverCollider.enabled = false;
		};	
		
		dialog.DidYes	+= delegate()
		{
			dialog.Dispose();
			BtnBuyTicket( option );
			coverCollider.enabled = false;
		};
	}
	#endregion

	#region 対戦

	private void GoToBattle( ColosseumRivalInfo rivalInfo, System.Action<bool> didEnd=null )
	{
		// The joined league is held in the manager before the battle request. The scene switches
		// only on success, and didEnd always receives the result.
		ColosseumLeagueInfo info	= GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
		GameMng.Inst.ColosseumMng.HoldJoinLeagueInfo( info );
		ZALDENEXNetManager.SharedInstance.NetAPI.Colosseum.RequestColosseumBattle( info.ColosseumID, info.Index, rivalInfo.SessionIndex, (success)=>
		{
			if( success )
			{
				SoundMng.Inst.BGM.Stop(false);
				GameMng.Inst.ColosseumMng.SetBattleRivalInfo( rivalInfo );
				GameMng.Inst.isColosseumBattle = true;
				AppMng.Inst.SetNextScene( Define.EScene.eCardBattle, 0.3f, 0.1f, 0.3f );
			}

			if( didEnd != null )
			{
				didEnd( success);
			}
		});
	}
	#endregion

	//
	private UIColosseumOption option	= null;

	#region 押下

	//------------------------------------------------------------------------------
	//	リターンボタン押下
	//------------------------------------------------------------------------------
	void BtnReturn()
	{
		// Presses are ignored before Init finishes and while the league panel is scaling.
		if( !m_bInit )
		{
			return;
		}

		if( m_PanelBase.isScaling )
		{
			return;
		}

		AtlasLoader loader	= GetComponent<AtlasLoader>();
		// Marks the loader on this object to clear its atlas when destroyed, before leaving for
		// the home scene.
		loader._isClearOnDestroy = true;

		AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
	}

	//------------------------------------------------------------------------------
	//	ルールボタン押下
	//------------------------------------------------------------------------------
	void BtnRule()
	{
		GameMng.Inst.ThisScene<SceneColosseum>().WebView_Rule();
	}

	//------------------------------------------------------------------------------
	//	キャラボタン符号キャラセレクトページ取得
	//------------------------------------------------------------------------------
	void BtnCharSelect()
	{
		// Ignores presses until the icon list request or the scene change has finished.
		if(m_IconListLoadWait)
		{
			return; // 複数回押されない用に制御
		}
		m_IconListLoadWait = true;

		// Icon配置情報取得してから、キャラ選択画面へ
		ZALDENEXNetManager.SharedInstance.NetAPI.Icon.RequestApiIconGetList((success)=>
		{
			if( success )
			{
				AppMng.Inst.SetNextScene( Define.EScene.eCharSelect, 0.3f, 0.1f, 0.3f, ( success2 )=>
				{
					m_IconListLoadWait = false;
				});
			}
			else
			{
				m_IconListLoadWait = false;
			}
		});
	}

	//------------------------------------------------------------------------------
	//	パーティ編成ボタン呼び出しする。
	//------------------------------------------------------------------------------
	private void BtnPartyEdit()
	{
		if(m_IconListLoadWait)
		{
			return; // 複数回押されない用に制御
		}
		
		// Saves the menu background atlas, then fetches the equipment list and moves to deck
		// editing only when the fetch succeeds.
		SaveAtlasLoader( PrefabRoot.UIZombieMenuBG, delegate()
		{	
			// 所持データ取得してから編成リストへ
			GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList( (success)=> 
			{
				if( success )
				{
					AppMng.Inst.SetNextScene( Define.EScene.eDeckEdit, 0.3f, 0.1f, 0.3f, ( success2 )=>
					{
						m_IconListLoadWait = false;
					});
				}});
		});
	}

	
	//------------------------------------------------------------------------------
	//	チケット購入ボタン押下
	//------------------------------------------------------------------------------
	private void BtnBuyTicket( UIColosseumOption ColosseumOption ){
		UIColTicketShop.Open( ColosseumOption );
	}
	
	public void OnRankingWindowOpen(){
		RankingWnd.Open();
	}

	#endregion

	//------------------------------------------------------------------------------
	//	廃棄通知
	//------------------------------------------------------------------------------
	void OnDestroy()
	{
		// Skips cache clearing when the app instance no longer exists. Otherwise it drops the
		// card, character and battle effect memory caches loaded for this scene.
		ZALDENEXApp	app	= ZALDENEXApp.SharedInstance;
		if( app == null )
		{
			return;
		}
		app.CardAssets.ClearMemCacheSub(true);
		app.CharaAssets.ClearMemCache();
		app.BattleEffectAssets.ClearMemCache();
	}
}
