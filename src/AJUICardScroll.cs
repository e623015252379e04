/*
 * A sideways card carousel that keeps the unsorted source array, a sorted working list and an
 * integer focus index, while m_Pos eases toward that index each frame and decides whether the
 * strip is idle. Init must run first: it claims the shared instance, stores the source and deck
 * type, creates a default SortList only if none was assigned, wires every cell's tap to
 * OnCellSelect, then Rebuild sorts and places focus on the requested card. Buttons and side-cell
 * taps move focus and redraw through DispUpdate, which also feeds DidUpdate. A center-cell tap
 * while idle records UniqueCardId and raises AJUICardScrollDidSelect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 横に流れるカード一覧。中央のセルがフォーカス中のカードで、左右のボタン(またはセルのタップ)で
/// フォーカスを動かし、中央セルのタップで決定する。並び順・属性の絞り込みボタンはその窓(ZMEUISortWnd)を開く。
/// </summary>
public class AJUICardScroll : MonoBehaviour, IDisposable
{
	/// <summary>
	/// Update multiplies this by Time.deltaTime, so a one-cell move takes about 1/12 second
	/// whatever the frame rate.
	/// </summary>
	private const float SCROLL_SPEED = 12.0f;	// 1秒あたりのセル数

	public static AJUICardScroll SharedInstance { get; private set; }

	/// <summary>
	/// The center index is Length / 2: with 5 cells it is 2, and cell i shows the card at m_Focus +
	/// i - 2.
	/// </summary>
	[SerializeField] private EditScrCardSelect[]	m_Cells = new EditScrCardSelect[0];	// 中央が Length / 2
	[SerializeField] private PSP2CursorBase		m_CursorCard;
	[SerializeField] private PSP2CursorBase		m_SortAttributeButton;
	[SerializeField] private PSP2CursorBase		m_SortRareButton;
	[SerializeField] private UILabel			m_SortRareLabel;
	[SerializeField] private UILabel			m_SortAttributeLabel;

	// フォーカスのカードが変わった
	public Action<CardInfo> DidUpdate;
	// 中央のカードが決定された(UniqueCardId で取得)
	public Action AJUICardScrollDidSelect;

	public bool cardScrollSkip	{ get; set; }	// スクロールせずに移動
	public bool isAllDeck		{ get; set; }	// 全デッキの編成マークを出す
	public bool NoDispGear		{ get; set; }
	public bool TradeMode		{ get; set; }
	// 並びの状態(合成画面は ZMEUIMng.SortList を渡し、開き直しても残す)
	public ZMEUISortList SortList	{ get; set; }

	public int UniqueCardId	{ get; private set; }
	public PSP2CursorBase CursorCard			{ get { return m_CursorCard; } }
	public PSP2CursorBase SortAttributeButton	{ get { return m_SortAttributeButton; } }
	public PSP2CursorBase SortRareButton		{ get { return m_SortRareButton; } }

	/// <summary>
	/// Selecting the center card is refused until m_Pos is within 0.01 of the focus.
	/// </summary>
	public bool IsIdlingScroll	{ get { return Mathf.Abs( m_Pos - m_Focus ) < 0.01f; } }
	// 画面に出ていて止まっている
	public bool IsIdlingScrollwithCheckScall	{ get { return IsIdlingScroll && gameObject.activeInHierarchy; } }

	private CardInfo[]			m_Source = new CardInfo[0];
	private List<CardInfo>		m_Cards = new List<CardInfo>();
	private PlayerDeckInfo.EDeckType m_DeckType;
	private int		m_Focus;
	private float	m_Pos;

	public void Init( CardInfo[] cards, int uniqueId, PlayerDeckInfo.EDeckType type, int keyLayerID, bool noDispGear )
	{
		SharedInstance = this;
		m_Source = cards;
		m_DeckType = type;
		NoDispGear = noDispGear;
		// Reset to -1 so a reader sees no choice until the center cell is tapped again.
		UniqueCardId = -1;
		// A SortList assigned before Init is kept, so a reopened screen keeps its order and
		// filter.
		if( SortList == null )
		{
			SortList = new ZMEUISortList();
			SortList.Init();
		}
		for( int i = 0; i < m_Cells.Length; ++i )
		{
			m_Cells[i].Init( i );
			m_Cells[i].ResetDelegate( OnCellSelect );
		}
		Rebuild( uniqueId );
	}

	public CardInfo getFocusCard()	{ return m_Focus < m_Cards.Count ? m_Cards[m_Focus] : null; }
	public int getFocusIndex()		{ return m_Focus; }
	public int getFocusUid()		{ CardInfo c = getFocusCard(); return c != null ? c.UniqueCardID : -1; }

	public void StopCardScroll()
	{
		m_Pos = m_Focus;
	}

	public void ResetSelectDelegate()
	{
		AJUICardScrollDidSelect = null;
	}

	/// <summary>
	/// セルの表示を今のフォーカスで作り直し、詳細表示(DidUpdate)へ知らせる。
	/// </summary>
	public void DispUpdate( bool forceDispDetail )
	{
		int center = m_Cells.Length / 2;
		for( int i = 0; i < m_Cells.Length; ++i )
		{
			// Example with 5 cells and focus 0: cells 0 and 1 get idx -2 and -1 and are drawn
			// empty.
			int idx = m_Focus + i - center;
			CardInfo card = ( idx >= 0 && idx < m_Cards.Count ) ? m_Cards[idx] : null;
			m_Cells[i].SetCardDisp( card != null );
			if( card == null )
			{
				continue;
			}
			if( isAllDeck )
			{
				// Every-deck mode marks any card found in a deck, and marks a trade-disabled card
				// only when TradeMode is on.
				m_Cells[i].SetCardMarkersAllDeck( GameMng.Inst.PlayerInfo.Deck.IsFindInDeck( card ), TradeMode && card.BaseCard.DisableTrade, card, NoDispGear );
			}
			else
			{
				m_Cells[i].SetCardMarkers( m_DeckType, card, NoDispGear );
			}
		}
		if( m_SortRareLabel != null )		m_SortRareLabel.text = ZombieMergeDefine.SortParamName( SortList.SortOrder );
		if( m_SortAttributeLabel != null )	m_SortAttributeLabel.text = ZombieMergeDefine.SortAttrName( SortList.SortAttribute );
		if( forceDispDetail && DidUpdate != null )
		{
			DidUpdate( getFocusCard() );
		}
	}

	public void Dispose()
	{
		DidUpdate = null;
		AJUICardScrollDidSelect = null;
		if( SharedInstance == this )
		{
			SharedInstance = null;
		}
	}

	private void Awake()
	{
		SharedInstance = this;
	}

	private void OnDestroy()
	{
		Dispose();
	}

	private void Update()
	{
		if( cardScrollSkip )
		{
			m_Pos = m_Focus;
			return;
		}
		// MoveTowards stops exactly at the focus, so the position never overshoots and
		// IsIdlingScroll becomes true.
		m_Pos = Mathf.MoveTowards( m_Pos, m_Focus, SCROLL_SPEED * Time.deltaTime );
	}

	private void Rebuild( int uniqueId )
	{
		m_Cards = CardSort.Sort( m_Source, SortList.SortOrder, SortList.SortAttribute );
		// FindIndex gives -1 for an id not in the list, such as the -1 from an empty list, and Max
		// moves focus to 0; m_Pos is snapped so re-sorting does not animate.
		m_Focus = Mathf.Max( 0, m_Cards.FindIndex( c => c.UniqueCardID == uniqueId ) );
		m_Pos = m_Focus;
		DispUpdate( true );
	}

	private void MoveFocus( int delta )
	{
		// The focus is clamped to 0..Count-1, and the Max keeps that range valid for an empty
		// list; an unchanged focus skips the redraw and DidUpdate.
		int next = Mathf.Clamp( m_Focus + delta, 0, Mathf.Max( 0, m_Cards.Count - 1 ) );
		if( next == m_Focus )
		{
			return;
		}
		m_Focus = next;
		DispUpdate( true );
	}

	// 中央のセルなら決定、それ以外はそのセルへフォーカスを移す
	private void OnCellSelect( EditScrCardSelect cell )
	{
		// Tapping the cell two right of center in a 5-cell strip gives delta 2 and moves focus two
		// cards.
		int delta = cell.DisplayIndex - m_Cells.Length / 2;
		if( delta != 0 )
		{
			MoveFocus( delta );
			return;
		}
		// A center tap does nothing while the strip still slides or when the center has no card.
		if( !IsIdlingScroll || getFocusCard() == null )
		{
			return;
		}
		UniqueCardId = getFocusUid();
		if( AJUICardScrollDidSelect != null )
		{
			AJUICardScrollDidSelect();
		}
	}

	// ボタン(UIButtonMessage)
	private void BtnLeft()	{ MoveFocus( -1 ); }
	private void BtnRight()	{ MoveFocus( 1 ); }

	private void BtnSortRare()		{ OpenSort( ZMEUISortWnd.OpenParamator(), ZMEUISortList.ESortType.eStatus ); }
	private void BtnSortAttribute()	{ OpenSort( ZMEUISortWnd.OpenType(), ZMEUISortList.ESortType.eAttribute ); }

	// 窓で選んだ並び順・属性で並べ直す
	private void OpenSort( ZMEUISortWnd wnd, ZMEUISortList.ESortType type )
	{
		// The handler captures type, and Rebuild gets the focused card's id, so that same card
		// stays in focus after re-sorting.
		wnd.DidSelect = ( ZMESendSortMessage sort ) =>
		{
			SortList.SetSortListIdx( type, sort );
			Rebuild( getFocusUid() );
		};
	}
}
