/*
 * Card picker for trades, used in two ways. Open lists the player's cards from the trade send list
 * or the present attachment list, and a picked tradeable card is added to that list as a new
 * AttachmentInfo before DidEnter fires. OpenSendSelect walks a request list one entry at a time:
 * each pick replaces the current request in the other request list, and the last pick fires
 * DidReturn and then DidEnter. A status window follows the highlighted card and is closed through
 * DidReturn, on enter, or on Dispose.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AJUICardSelect : MCView, IDisposable
{
	public event System.Action DidEnter;
	private event System.Action DidReturn;
	public System.Action DidEmpty;

	public enum EOpenTarget
	{
		eTrade,		// 交換リスト
		ePresent,	// プレゼントリスト
	}

	private AJUICardScroll	m_Scroll;
	private List<CardInfo>	m_Selected = new List<CardInfo>();

	/// <summary>
	/// Requests answered in order by RecieveInit; m_SendIdx points at the one the next pick
	/// replaces.
	/// </summary>
	private AttachmentInfo[] m_Request = new AttachmentInfo[]{};

	/// <summary>
	/// Starts at 0, matching the index OpenSendSelect passes, and only moves forward after
	/// ReplaceSendCard has used it.
	/// </summary>
	private int m_SendIdx;

	private EOpenTarget m_Target;

	public static AJUICardSelect Open( EOpenTarget target )
	{

		GameObject gobj = Instantiate( MCSceneAssets.Load( "Azito/CardSelect/UICardSelect" ) ) as GameObject;

		var cards = gobj.AddComponent<AJUICardSelect>();
		cards.Init( target );
		return cards;
	}

	public static AJUICardSelect OpenSendSelect( AttachmentInfo[] request )
	{
		GameObject gobj = Instantiate( MCSceneAssets.Load( "Azito/CardSelect/UICardSelect" ) ) as GameObject;

		var cards = gobj.AddComponent<AJUICardSelect>();
		cards.RecieveInit( 0, request );
		return cards;
	}

	public virtual void Dispose()
	{
		DidEnter = null;
		DidReturn = null;
		DidEmpty = null;

		if ( m_Scroll != null )
		{
			m_Scroll.Dispose();
			m_Scroll = null;
		}

        MUIStatus.Close();

		Destroy( gameObject );
	}

	private void Init( EOpenTarget target )
	{
        MUIStatus paramWnd = MUIStatus.OpenL( false );
		m_Target = target;
		m_Scroll = GetComponentInChildren<AJUICardScroll>();

        m_Scroll.DidUpdate = ( CardInfo card ) =>
            {
                paramWnd.SetDataL( new MergeCardInfo( card ));
            };

        m_Scroll.TradeMode = true;
		m_Scroll.isAllDeck = true;
		List<CardInfo> firstCards = null;
		if ( target == EOpenTarget.eTrade )
		{
			firstCards = CardSort.GetTradeCardList( GameMng.Inst.TradeMng.TradeInfo.SendList.GetInfoArray() );
		}
		else
		{
			firstCards = CardSort.GetTradeCardList( GameMng.Inst.TradeMng.SendAttachmentMng.GetInfoArray() );
		}

		m_Scroll.Init(
			firstCards.ToArray(),
			-1,
			PlayerDeckInfo.EDeckType.eField,
			20,
			false );


		InitPSP2Cursor();

		m_Scroll.AJUICardScrollDidSelect = () =>
		{
			CardInfo cardInfo = GameMng.Inst.PlayerInfo.Card.GetCardByID( m_Scroll.UniqueCardId );
			// Cards that are not found or are marked DisableTrade are ignored, so the picker stays
			// open.
			if ( cardInfo == null || cardInfo.BaseCard.DisableTrade ) { return; }

			if ( m_Scroll.UniqueCardId != -1 )
			{
				SelectSendCard();
				if ( DidEnter != null )
				{
                    paramWnd.Dispose();
                    DidEnter();
				}
			}
		};

		DidReturn += () =>
		{
            // UIStatus窓があれば閉じる.
            if (paramWnd != null && paramWnd.gameObject != null)
            {
                paramWnd.Dispose();
            }
		};

		// Kept true while the opening dialog is up and set back to false when its OK is pressed.
		m_Scroll.cardScrollSkip = true;

		// disable以外があるかを調べ、disableしかなかったらreturn
		int createCardCount = firstCards.FindIndex( ( obj ) =>
			{
				return !obj.BaseCard.DisableTrade;
			} );


		// エラー処理
		if ( createCardCount == -1 )
		{
			Dialog_SystemOk err = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_33", true, true, true );
			err.DidOk += () =>
			{
				m_Scroll.cardScrollSkip = false;

				if ( DidEmpty != null )
				{
					DidEmpty();
				}
				err.Dispose();
			};

			return;
		}

		Dialog_SystemOk wnd = Dialog_SystemOk.Open( target == EOpenTarget.eTrade ? "SYSTEMPOP_ACCESS_TRADE_00" : "SYSTEMPOP_ACCESS_TRADE_01", true, true, true );
		wnd.DidOk += () =>
		{
			wnd.Dispose();
			m_Scroll.cardScrollSkip = false;
		};
	}

	private void InitPSP2Cursor()
	{
	}

	public void RecieveInit( int idx, AttachmentInfo[] request )
	{
		MUIStatus paramWnd = MUIStatus.OpenL( false );
		m_Scroll = GetComponentInChildren<AJUICardScroll>();


		m_Scroll.DidUpdate = ( CardInfo card ) =>
			{
				paramWnd.SetDataL( new MergeCardInfo( card ));
			};


		InitPSP2Cursor();


		m_Request = request;
		DidReturn += () =>
		{
			paramWnd.Dispose();
		};

		// リクエストリスト内の選択済み枠
		m_Selected.Clear();
        // リクエストリストが空なら終了
		if ( !RemakeList( idx ) )
		{
			DidReturn();
		}
	}

    // リクエストリスト
	private bool RemakeList( int idx )
	{
		// Past the end of the requests there is nothing to show, so the caller closes up.
		if ( idx >= m_Request.Length )
		{
			return false;
		}

		m_Scroll.ResetSelectDelegate();

		m_Scroll.Init(
			CardSort.GetTradeOtherRequestList( m_Request[idx], m_Selected.ToArray() ).ToArray(),
			-1,
			PlayerDeckInfo.EDeckType.eField,
			20,
			false );

		// With two requests, index 0 is not last (0 + 1 < 2), so its pick replaces request 0 and
		// rebuilds for index 1. Index 1 is last, so its pick replaces request 1, closes the status
		// window and fires DidEnter.
		if ( idx + 1 >= m_Request.Length )
		{
			m_Scroll.AJUICardScrollDidSelect = () =>
				{
					ReplaceSendCard();
					DidReturn();

					if ( DidEnter != null )
					{
						DidEnter();
					}
				};
		}
		else
		{
			m_Scroll.AJUICardScrollDidSelect = () =>
				{
					ReplaceSendCard();
					// ReplaceSendCard must run before the increment, since it reads m_SendIdx.
					RemakeList( ++m_SendIdx );
				};
		}


		Dialog_SystemOk wnd = Dialog_SystemOk.Open( string.Format( Localization.Localize( "SYSTEMPOP_ACCESS_TRADE_02" ), m_Request[idx].Card.BaseCard.Name ), true, true, true );
		wnd.DidOk += () =>
			{
				wnd.Dispose();
			};

		return true;
	}

	/// <summary>
	/// Closes the status window through DidReturn and releases the scroll without destroying this
	/// object.
	/// </summary>
	public void finalize()
	{
		DidReturn();
		if ( m_Scroll != null )
		{
			m_Scroll.Dispose();
			m_Scroll = null;
		}
	}

	// カード交換
	//////////////////////////////////////////////////////////////
	private void ReplaceSendCard()
	{
		CardInfo tmp = GameMng.Inst.PlayerInfo.Card.GetCardByID( m_Scroll.UniqueCardId );
		GameMng.Inst.TradeMng.TradeInfo.OtherRequestList.ReplaceCardInfo( m_Request[m_SendIdx], tmp );

		// Remembered so that later requests pass the already chosen cards to
		// GetTradeOtherRequestList.
		m_Selected.Add( tmp );
	}

    // 選択したカードを送信リストに登録する
	private void SelectSendCard()
	{
		CardInfo tmp = GameMng.Inst.PlayerInfo.Card.GetCardByID( m_Scroll.UniqueCardId );

		// The card goes into the trade send list or the present send manager, matching the
		// target the screen was opened for, as its own AttachmentInfo.
		if ( m_Target == EOpenTarget.eTrade )
		{
			GameMng.Inst.TradeMng.TradeInfo.SendList.AddInfo( new AttachmentInfo( tmp ) );
		}
		else
		{
			GameMng.Inst.TradeMng.SendAttachmentMng.AddInfo( new AttachmentInfo( tmp ) );
		}
	}
}
