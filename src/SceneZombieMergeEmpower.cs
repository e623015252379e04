/*
 * Runs the merge, rename, empower, sell and scrap screens over one MergeCardDeck built from the
 * player's cards. Start builds the deck, chooses a base card when any exist, and calls SetTop,
 * which opens the card scroll that fits the mode. Button handlers move between sub modes through
 * SetSubMode, which closes the scroll and reopens or rebuilds the matching list. Each server
 * request ends in Reload, which rebuilds the deck from the player's current cards and returns to
 * SetTop. Mode, sub mode, type and the sacrifice lists live in the shared GameMng.ZombieMergeInfo.
 * Tutorial talks are shown by TutorialTalk, polled in Update, and answered in OnTutorialTalkEnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 合成(院内組合)・襲名・戦力強化(カクテル)・売却・吸収の画面。ハブで選んだモード
/// (GameMng.ZombieMergeInfo.Mode)で始まる。合成は母カードをカード一覧で選び、素材を選んで
/// 確認のあと CARD_FUSION、襲名は素材で CARD_REINCARNAT_PREPARE、ポイントが満ちたら
/// CARD_REINCARNAT。売却・吸収は一覧で選んだカードを CARD_SELL / CARD_SCRAP する。
/// </summary>
public class SceneZombieMergeEmpower : SceneBase
{
	[SerializeField] private ZMEUIMng	m_UIMng;

	/// <summary>
	/// Holds the card list, the base card and the current selection. Reload replaces its contents
	/// after every request.
	/// </summary>
	private MergeCardDeck		m_Deck = new MergeCardDeck();
	private ZMEUIAbilitySelect	m_AbilitySelect = new ZMEUIAbilitySelect();
	/// <summary>
	/// At most one scroll is open, because OpenScroll closes the previous one first.
	/// </summary>
	private UICardScroll		m_Scroll;
	/// <summary>
	/// Set by TutorialTalk and cleared by Update once the talk ends, so OnTutorialTalkEnd runs once
	/// per talk.
	/// </summary>
	private bool				m_TutorialWait;	// チュートリアルの会話が閉じるのを待つ

	private ZombieMergeInfo Info	{ get { return GameMng.Inst.ZombieMergeInfo; } }
	/// <summary>
	/// Sell and scrap share the same selection screen and are told apart only when the request is
	/// sent.
	/// </summary>
	private bool IsSellMode			{ get { return Info.Mode == ZombieMergeDefine.EMode.eSell || Info.Mode == ZombieMergeDefine.EMode.eScrap; } }

	public MergeCardDeck GetMergeCardDeck()
	{
		return m_Deck;
	}

	// 選んでいる素材(売却)の枚数
	public int GetSelectCount()
	{
		return m_Deck.GetSelectListLength();
	}

	public void DispIconMergeOK( bool disp )
	{
		// The tutorial view can be absent, so the call is skipped.
		if( m_UIMng.Tutorial != null )
		{
			m_UIMng.Tutorial.DispIconMergeOK( disp );
		}
	}

	private void Start()
	{
		m_Deck.Init( GameMng.Inst.PlayerInfo.Card.GetCardAry() );
		// With no cards no base is chosen, and the UI gets an empty MergeCardInfo instead.
		if( m_Deck.CardMax > 0 )
		{
			m_Deck.SetMergeBaseBySelectCard();
		}
		m_UIMng.Init( m_Deck.MergeBase ?? new MergeCardInfo( null ), m_Deck.CardMax );
		m_AbilitySelect.Init();
		SetTop();
		// Both calls are made, but TutorialTalk acts only on the one matching the current tutorial
		// step.
		TutorialTalk( TutorialDefine.ETutorialEvent.eMergeButton );
		TutorialTalk( TutorialDefine.ETutorialEvent.eCocktailButton );
	}

	private void Update()
	{
		if( m_TutorialWait && m_UIMng.Tutorial.IsEnd() )
		{
			m_TutorialWait = false;
			OnTutorialTalkEnd();
		}
	}

	//------------------------------------------------------------------
	// チュートリアル

	// 今の段階が step なら、その会話を出す
	private void TutorialTalk( TutorialDefine.ETutorialEvent step )
	{
		// Does nothing once the tutorial has ended or when the tutorial is at another step.
		if( TutorialMng.Inst.IsEnd || TutorialMng.Inst.Merge.TutorialStep != (int)step )
		{
			return;
		}
		m_UIMng.Tutorial.Display( true );
		m_TutorialWait = true;
	}

	// 会話が閉じた: 次に押させるボタンを有効にする
	private void OnTutorialTalkEnd()
	{
		switch( (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Merge.TutorialStep )
		{
		case TutorialDefine.ETutorialEvent.eMergeButton:
		case TutorialDefine.ETutorialEvent.eCocktailButton:
			TutorialMng.Inst.Merge.Next();
			// Re-focuses the base card so its buttons are enabled for the step just reached.
			OnFocusBase( m_Deck.MergeBase != null ? m_Deck.MergeBase.Card : null );
			break;
		case TutorialDefine.ETutorialEvent.eSacrificeSelect:
			TutorialMng.Inst.Merge.Next();
			m_UIMng.Tutorial.SetIsDispIconMerge( true );
			break;
		case TutorialDefine.ETutorialEvent.eMergeExec:
			m_UIMng.Mergecost.SetEnableExecBtn( true );
			break;
		}
	}

	private void OnDestroy()
	{
		// Disposes any open scroll when the scene is destroyed.
		CloseScroll();
	}

	//------------------------------------------------------------------
	// モードの切り替え

	// モードの最初の画面(合成は母カード選び、売却・吸収はカード選び)
	private void SetTop()
	{
		// eReturn marks the top screen, and BtnReturn checks for it to leave the scene.
		Info.Init( Info.Mode, ZombieMergeDefine.ESubMode.eReturn );
		m_Deck.InitSelectList( IsSellMode );
		m_Deck.UpdateSelectList();
		m_UIMng.SetScene( IsSellMode ? ZombieMergeDefine.EMode.eSell : ZombieMergeDefine.EMode.eMerge );
		if( IsSellMode )
		{
			// Sell and scrap list only cards not in a deck, with no focus, and each tap toggles
			// the card in the selection.
			OpenScroll( SelectableCards( false ), -1, ToggleSelect );
		}
		else
		{
			// Merge lists every card, focused on the base, with no select callback. OpenScroll
			// then makes the focused card the base.
			OpenScroll( GameMng.Inst.PlayerInfo.Card.GetCardAry(), m_Deck.MergeBase != null ? m_Deck.MergeBase.UniqueCardID : -1, null );
		}
		m_UIMng.SetInfobarValid();
	}

	public void SetSubMode( ZombieMergeDefine.ESubMode subMode )
	{
		Info.SubMode = subMode;
		CloseScroll();	// 一覧を閉じるとステータス窓も閉じるので、先に閉じる
		m_UIMng.SetScene( subMode );
		switch( subMode )
		{
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
			// A single pick sets the one card, then returns to the select screen of the current
			// type.
			OpenScroll( SelectableCards( true ), -1, ( int uid ) =>
			{
				m_Deck.SetSelect( uid );
				m_Deck.UpdateSelectList();
				SetSubMode( Info.Type == ZombieMergeDefine.EType.eReDeath ? ZombieMergeDefine.ESubMode.eSelectReDeath : ZombieMergeDefine.ESubMode.eSelectMerge );
			} );
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
			// Multi selection keeps the scroll open, and each tap toggles a card.
			OpenScroll( SelectableCards( true ), -1, ToggleSelect );
			break;
		case ZombieMergeDefine.ESubMode.eSelectMerge:
		case ZombieMergeDefine.ESubMode.eSelectReDeath:
		case ZombieMergeDefine.ESubMode.eMergeConfirm:
		case ZombieMergeDefine.ESubMode.eReDeathConfirm:
			m_UIMng.SacrificeList.CreateList( m_Deck.Card );
			break;
		case ZombieMergeDefine.ESubMode.eSelectEmpower:
			// Needs a base card, which OnFocusBase sets before the empower button is shown.
			m_UIMng.CocktailList.CreateList( m_Deck.MergeBase.Card, true );
			break;
		case ZombieMergeDefine.ESubMode.eAbirityReset:
			m_UIMng.AbilityReset.SetCard( m_Deck.MergeBase );
			m_UIMng.AbilityReset.SetData();
			break;
		}
	}

	// 素材・売却に出せるカード(デッキに入っているカードと母カードは出せない)
	private CardInfo[] SelectableCards( bool exceptBase )
	{
		List<CardInfo> list = new List<CardInfo>();
		foreach( MergeCardInfo c in m_Deck.Card )
		{
			// Cards in a deck are never offered. The base is dropped by reference only when
			// exceptBase is true.
			if( GameMng.Inst.PlayerInfo.Deck.IsFindInDeck( c.Card ) || ( exceptBase && c == m_Deck.MergeBase ) )
			{
				continue;
			}
			list.Add( c.Card );
		}
		return list.ToArray();
	}

	private void ToggleSelect( int uid )
	{
		m_Deck.SetSelect( uid );
		m_Deck.UpdateSelectList();
	}

	private void OpenScroll( CardInfo[] cards, int focusUid, Action<int> didSelect )
	{
		CloseScroll();
		m_Scroll = UICardScroll.Open( focusUid, PlayerDeckInfo.EDeckType.eField, 20, false );
		AJUICardScroll scroll = m_Scroll.getAJUICardScroll();
		scroll.isAllDeck = true;
		scroll.SortList = m_UIMng.SortList;
		scroll.Init( cards, focusUid, PlayerDeckInfo.EDeckType.eField, 20, false );
		// Passes the scroll's current card ID, and does nothing when no callback was given.
		scroll.AJUICardScrollDidSelect = () => { if( didSelect != null ) didSelect( scroll.UniqueCardId ); };
		// Without a select callback this is base selection, so each focus change goes to
		// OnFocusBase.
		if( didSelect == null )
		{
			// 母カード選び: フォーカスのカードが母カード
			scroll.DidUpdate = OnFocusBase;
			scroll.DispUpdate( true );
		}
		else if( IsSellMode )
		{
			// 売却・吸収: ステータス窓はフォーカスのカード
			scroll.DidUpdate = ( CardInfo card ) => { if( card != null ) m_UIMng.StatusMng.SetDisp_s( true, true ).SetDataS( new MergeCardInfo( card ) ); };
			scroll.DispUpdate( true );
		}
		m_Scroll.In();
	}

	private void CloseScroll()
	{
		// Can be called when nothing is open.
		if( m_Scroll != null )
		{
			m_Scroll.Dispose();
			m_Scroll = null;
		}
	}

	private void OnFocusBase( CardInfo card )
	{
		if( card == null )
		{
			return;
		}
		m_Deck.SetMergeBaseByUID( card.UniqueCardID );
		MergeCardInfo info = m_Deck.MergeBase;
		Info.Card = info;
		m_UIMng.StatusMng.SetDisp_L( true );
		m_UIMng.Button.SetDispCardBtn( true, info.IsAddReDeathPoint );
		// ZMEUIMng.Init の素材ボタンの決まり(最大レベルなら素材ボタンなし)を、フォーカスした母カードにも当てる
		m_UIMng.SacrificeList.SetButton( info.IsEnableRedeath || info.IsLevelMax );
		// During the tutorial only the buttons the tutorial allows are enabled, and a hint icon is
		// shown by the card's rank.
		if( TutorialMng.Inst.IsEnd )	m_UIMng.Button.SetEnableCardBtn( info );
		else
		{
			m_UIMng.Button.SetEnableBtnTutorial( info );
			m_UIMng.Tutorial.SetDispIcon( true, card.BaseCard.Rank );
		}
	}

	//------------------------------------------------------------------
	// ボタン

	private void BtnMerge_OnClick()
	{
		Info.Type = ZombieMergeDefine.EType.eMerge;
		// Clears the previous selection before the merge select screen.
		m_Deck.InitSelectList( false );
		m_Deck.UpdateSelectList();
		SetSubMode( ZombieMergeDefine.ESubMode.eSelectMerge );
		TutorialTalk( TutorialDefine.ETutorialEvent.eSacrificeSelect );
	}

	// 襲名: 最大レベルの母カードは素材ボタンが無いので、すぐにカード一覧で素材を選ぶ(選び直しは素材リストから)。
	// 初めての襲名では説明を出す
	private void BtnReDeath_OnClick()
	{
		Info.Type = ZombieMergeDefine.EType.eReDeath;
		m_Deck.InitSelectList( false );
		m_Deck.UpdateSelectList();
		SetSubMode( ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi );
		// The rename explanation opens only while the local flag is unset. Its end handler saves
		// the flag, so the explanation shows once.
		if( ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ZALDENEX.ETutorial.eRedeath ) )
		{
			return;
		}
		RedeathTutorial tutorial = RedeathTutorial.Open();
		tutorial.DidEnd = () =>
		{
			RedeathTutorial.SaveRedeathTutorialFlag();
			tutorial.Dispose();
		};
	}

	private void BtnEmpower_OnClick()
	{
		SetSubMode( ZombieMergeDefine.ESubMode.eSelectEmpower );
		TutorialTalk( TutorialDefine.ETutorialEvent.eCocktailExec );
	}

	public void BtnSacrificeSingle_OnClick()
	{
		SetSubMode( Info.Type == ZombieMergeDefine.EType.eReDeath ? ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single : ZombieMergeDefine.ESubMode.eSelectSacrifice_Single );
	}

	public void BtnSacrificeMulti_OnClick()
	{
		SetSubMode( Info.Type == ZombieMergeDefine.EType.eReDeath ? ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi : ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi );
	}

	// 選んだ素材を選び直す
	public void BtnMultiReSelect_OnClick()
	{
		// Re-selecting opens the same multi selection, which starts from the current selection.
		BtnSacrificeMulti_OnClick();
	}

	// 素材選びを終える(素材選び中)、または確認へ進む
	public void BtnMergeSelectOK_OnClick()
	{
		// From a sacrifice selection this returns to eSelectMerge. From eSelectMerge itself it
		// goes to eMergeConfirm. The estimate is recomputed either way.
		bool isSelecting = Info.SubMode != ZombieMergeDefine.ESubMode.eSelectMerge;
		m_Deck.MergeEstimate();
		SetSubMode( isSelecting ? ZombieMergeDefine.ESubMode.eSelectMerge : ZombieMergeDefine.ESubMode.eMergeConfirm );
		if( !isSelecting )
		{
			TutorialTalk( TutorialDefine.ETutorialEvent.eMergeExec );
		}
	}

	public void BtnReDeathSelectOK_OnClick()
	{
		// Works like the merge version, between eSelectReDeath and eReDeathConfirm.
		bool isSelecting = Info.SubMode != ZombieMergeDefine.ESubMode.eSelectReDeath;
		m_Deck.ReDeathEstimate();
		SetSubMode( isSelecting ? ZombieMergeDefine.ESubMode.eSelectReDeath : ZombieMergeDefine.ESubMode.eReDeathConfirm );
	}

	// 合成の実行
	public void BtnMergeOK_OnClick()
	{
		// Captured before the request because Reload replaces the deck's contents.
		MergeCardInfo mergeBase = m_Deck.MergeBase;
		// Info stores the sacrifice list and the base's abilities before the result screen and
		// request.
		Info.SetSacrificeList( m_Deck.GetSelectList() );
		Info.SetAbilityList( new ZMRAbilityList( mergeBase.Card.CardAbility ) );
		SetSubMode( ZombieMergeDefine.ESubMode.eMergeResult );
		m_UIMng.SetInfobarInvalid();

		ReqApiCardFusion req = (ReqApiCardFusion)NetCommand.REQ_API_CARD_FUSION.ToRequest();
		req.unique_card_id = mergeBase.UniqueCardID;
		req.sacrifice_card_list = Info.SacrificeList;
		ZALDENEXNetAPI.Send( req, ( bool success ) =>
		{
			// On failure the deck is reloaded with the same base, and the tutorial is left as it
			// is.
			if( !success )
			{
				Reload( mergeBase.UniqueCardID );
				return;
			}
			Info.ForcePurgeEquipInSacrificeList();
			// チュートリアルの合成はここで済む: 段階を進め、戻る(ホームへ)を指す
			TutorialMng.Inst.RequestPlayerIncrementTutorial( TutorialDefine.ETutorialRivision.eMergeComplete, () =>
			{
				Reload( mergeBase.UniqueCardID );
				UITutorialReturnIcon.Create();
			} );
		} );
	}

	// 襲名の実行: 素材を渡し、ポイントが満ちていれば襲名する
	public void BtnReDeathOK_OnClick()
	{
		// Both values are read before the request, and isReDeath alone decides whether
		// CARD_REINCARNAT follows the prepare request.
		int uid = m_Deck.MergeBase.UniqueCardID;
		bool isReDeath = m_Deck.IsReDeath();
		Info.SetSacrificeList( m_Deck.GetSelectList() );
		Info.SetReDeathData( m_Deck.GetTotalReDeathPoint(), m_Deck.GetTotalReDeathPointRatio() );
		SetSubMode( ZombieMergeDefine.ESubMode.eMergeResult );
		m_UIMng.SetInfobarInvalid();

		Info.RequestCardReincarnatPrepare( uid, Info.SacrificeList, ( bool success ) =>
		{
			if( !isReDeath )
			{
				Reload( uid );
				return;
			}
			// Reloads with the same base whatever the second request returns.
			Info.RequestCardReincarnat( uid, ( bool success2 ) => Reload( uid ) );
		} );
	}

	// 売却(吸収)の確認を開く
	public void BtnSellOK_OnClick()
	{
		m_UIMng.Sell.SetPopup( true, m_Deck.Card );
	}

	public void BtnSellCancel_OnClick()
	{
		m_UIMng.Sell.SetPopup( false );
	}

	public void BtnSellYes_OnClick()
	{
		m_UIMng.Sell.SetPopup( false );
		m_UIMng.SetInfobarInvalid();
		ReqApiBase req;
		// Scrap and sell send the same selection list and differ only in the request type.
		if( Info.Mode == ZombieMergeDefine.EMode.eScrap )
		{
			ReqApiCardScrap scrap = (ReqApiCardScrap)NetCommand.REQ_API_CARD_SCRAP.ToRequest();
			scrap.card_list = m_Deck.GetSelectList();
			req = scrap;
		}
		else
		{
			ReqApiCardSell sell = (ReqApiCardSell)NetCommand.REQ_API_CARD_SELL.ToRequest();
			sell.card_list = m_Deck.GetSelectList();
			req = sell;
		}
		// Reloads without restoring a base card, whatever the result.
		ZALDENEXNetAPI.Send( req, ( bool success ) => Reload( -1 ) );
	}

	// カクテル(ステータス)を num 個使う
	public void onCocktailSend( int num, CocktailInfo info, Action didEnd )
	{
		MergeCardInfo mergeBase = m_Deck.MergeBase;
		Info.RequestItemConsumeGem( info.Status, info.ItemIndex, num, mergeBase.UniqueCardID, -1, ( bool success ) =>
		{
			if( success )
			{
				// The requested rise is RiseVal times num, for example 5 × 3 = 15. The returned
				// value is what gets displayed.
				int rise = m_Deck.EmPowerExec( info.RiseVal * num, info.Status );
				m_UIMng.CocktailList.SetDispEmPowerNum( info.Status, rise, () => m_UIMng.StatusMng.SetDisp_Empower( true ) );
				// チュートリアルの覚醒が済んだ(段階はカクテルの OK で進んでいる)
				if( !TutorialMng.Inst.IsEnd && TutorialMng.Inst.Merge.TutorialStep == (int)TutorialDefine.ETutorialEvent.eCocktailExec )
				{
					TutorialMng.Inst.Merge.Next();
					TutorialTalk( TutorialDefine.ETutorialEvent.eCocktailEnd );
				}
			}
			// Called after success or failure, so the caller always gets its end callback.
			if( didEnd != null )
			{
				didEnd();
			}
		} );
	}

	// アビリティのカクテルを使う。3つ埋まっていれば忘れる枠を選ぶ
	public void onCocktailAbiSend( bool isFull, CocktailInfo info )
	{
		int uid = m_Deck.MergeBase.UniqueCardID;
		if( !isFull )
		{
			// With a free slot the ability is sent as an addition, with slot -1.
			SendAbility( info, uid, -1, false );
			return;
		}
		m_AbilitySelect.OpenDialog( new CardAbilityInfo( info.RiseVal ), m_Deck.MergeBase.Card.CardAbility, ( bool isOk, int slot ) =>
		{
			// Cancel closes the slot dialog and shows the cancel message, and nothing is sent.
			if( !isOk )
			{
				m_AbilitySelect.CloseDialog();
				m_AbilitySelect.DispCancelDialog();
				return;
			}
			SendAbility( info, uid, slot, true );
		} );
	}

	private void SendAbility( CocktailInfo info, int uid, int slot, bool isReplace )
	{
		Info.RequestItemConsumeGem( CocktailDefine.EStatus.eAbility, info.ItemIndex, 1, uid, slot, ( bool success ) =>
		{
			// On failure nothing is shown.
			if( !success )
			{
				return;
			}
			if( isReplace )	m_AbilitySelect.DispLearnDialog( () => m_UIMng.StatusMng.SetDisp_Empower( true ) );
			else			m_UIMng.StatusMng.SetDisp_Empower( true );
		} );
	}

	// 通信のあと、カード一覧を作り直してモードの最初へ戻る
	private void Reload( int baseUid )
	{
		m_Deck.Init( GameMng.Inst.PlayerInfo.Card.GetCardAry() );
		// -1 skips restoring a base, as used after sell and scrap.
		if( baseUid != -1 )
		{
			m_Deck.SetMergeBaseByUID( baseUid );
			Info.Card = m_Deck.MergeBase;
		}
		// Info is reset before SetTop re-initialises it for the same mode.
		Info.Reset();
		SetTop();
	}

	// 戻る(インフォバー)
	private void BtnReturn_OnClick()
	{
		// Leaves the scene from the top screen, and always from sell and scrap.
		if( Info.SubMode == ZombieMergeDefine.ESubMode.eReturn || IsSellMode )
		{
			CloseScroll();
			Info.Dispose();
			// チュートリアル中のハブは戻れないので、ホームへ戻る
			AppMng.Inst.SetNextScene( TutorialMng.Inst.IsEnd ? Define.EScene.eZombieSelect : Define.EScene.eHome );
			return;
		}
		switch( Info.SubMode )
		{
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Single:
		case ZombieMergeDefine.ESubMode.eSelectSacrifice_Multi:
		case ZombieMergeDefine.ESubMode.eMergeConfirm:
			// Any merge sacrifice selection or confirmation goes back to the merge select screen.
			SetSubMode( ZombieMergeDefine.ESubMode.eSelectMerge );
			break;
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Single:
		case ZombieMergeDefine.ESubMode.eSelectSacrificeReDeath_Multi:
		case ZombieMergeDefine.ESubMode.eReDeathConfirm:
			SetSubMode( ZombieMergeDefine.ESubMode.eSelectReDeath );
			break;
		default:
			// Every other sub mode, such as the select or empower screens, returns to the top.
			SetTop();
			break;
		}
	}
}
