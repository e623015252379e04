/*
 * Drives the card-picking scroll opened from the deck editor and the equipment icon shown beside
 * it. SetMove with eUp opens a UICardScroll for the chosen deck slot, wires its select,
 * focus-update and end callbacks, and locks input until the slide-in ends. eDown slides it out and
 * clears the selection. While the scroll is up, Update shows the equip icon when the scroll is
 * idle, and the equip button fades to the equipment editor and back through EntryEditEquip and
 * BackEditEquip. All these paths share m_Scroll, which SetMoveOut sets to null.
 */
using UnityEngine;

// ＜ノーマルデッキとコロシアムデッキの切り替え・カード切り替えUI要素＞
// ・UIDeckEquipView
// ・AJUICardScroll
public class EditSelectUI : MonoBehaviour
{
	// Inspector
	[SerializeField] private UIDeckEquipView _DeckEquipView;
	
	public bool ENABLE_DEBUG = false;
	
	public enum EMoveDir
	{
		eUp,
		eDown,
	}
	
	// ===========================================================================================
	
	public const int InvalidCardIdx = -1;
	
	enum EVectorSlot
	{
		eWinOut,
		eWinCenter,
	}
	
	bool m_bInit = false;

	bool m_IsDisplayButton = false;
	
	/// <summary>
	/// Index in the player's card list of the picked card, or InvalidCardIdx when nothing was
	/// picked or after a move out.
	/// </summary>
	int  m_CardIdx       = InvalidCardIdx;
	/// <summary>
	/// Used only in the message shown on return from equipment editing.
	/// </summary>
	int	 m_SelectDeckIndex	= InvalidCardIdx;
	PlayerDeckInfo.EDeckType m_DeckType;
	
	SceneDeckEdit		m_Scene;
	UICardScroll 		m_UIScroll;
	AJUICardScroll 		m_Scroll;
	
	// ===========================================================================================
	// Window Event
	// ===========================================================================================
	
	public void SetDeckType(PlayerDeckInfo.EDeckType type)
	{
		m_DeckType = type;
	}
	
	public int GetCardIdx(int cardNo)
	{
		return m_CardIdx;
	}
		
	public void SetDisp(bool bDisp)
	{
		if (bDisp == false)
		{
			UICardScroll.Close();
			return;
		}
	}
	
	public void SetMove( EMoveDir dir, int selectDeckIdx)
	{
		if( dir == EMoveDir.eUp)
		{
			// 上がる
			// 位置確定の後に表示
			SetMoveIn( selectDeckIdx );
		}
		else
		{
			// 下がる
			// 位置確定のまえに非表示
			SetMoveOut();
		}
		
		// Input is locked in both directions; MoveEnd, run by Invoke from the scroll's end
		// callbacks, lifts the lock again.
		MCUIManager.SharedInstance.LockInput = true;
   		PSP2KeyInput.BlockInputFor( 1.0f, false );		// 局所ブロックにするのは次の瞬間
	}
	
	public void AnimEnd()
	{
		SetDisp(false);
	}
	
	// ===========================================================================================
	// MonoBehaviour
	// ===========================================================================================
	
	void Start()
	{
		if(m_bInit){ return; }
		
		m_Scene 		= GameMng.Inst.ThisScene<SceneDeckEdit>();
		
		_DeckEquipView.Init(EntryEditEquip);
		
		// The scroll starts out closed.
		AnimEnd();
		
		m_bInit = true;
	}
	
	void Update()
	{
		// Does nothing until the slide-in's end callback sets m_IsDisplayButton, and nothing after
		// SetMoveOut clears m_Scroll.
		if (m_IsDisplayButton == false || m_Scroll == null) return;
		// スクロールがidleだったら表示
		_DeckEquipView.SetIconActive(m_Scroll.IsIdlingScrollwithCheckScall);
		return;
	}

	// ===========================================================================================
	
	void SetMoveIn(int selectDeckIdx)
	{
		DeckInfo playerDeck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType(m_DeckType);
		
		CardInfo deckCardInfo = playerDeck.GetCardByIdx(selectDeckIdx);
		
		m_SelectDeckIndex = selectDeckIdx + 1;	// DECK指定は1origin
		
		// An empty deck slot passes InvalidCardIdx instead of a unique card ID as the card to
		// focus.
		m_UIScroll = UICardScroll.Open((deckCardInfo != null ) ? deckCardInfo.UniqueCardID : InvalidCardIdx,
											m_DeckType,
											20,
											true /* 相手/自分のレベルを表示する */,
											false /* 下部のメッセージを抑制 */);
		m_UIScroll.In();
		// Turns the picked unique ID into an index in the player's card list, then keeps input
		// blocked and releases it half a second later through DisposePSP2Cursor and MoveEnd.
		m_UIScroll.DidSelect = delegate(int uniqueID) {
			if(uniqueID != InvalidCardIdx)
			{
				// サーバーから返ってくる重複していないユニークID
				m_CardIdx = GameMng.Inst.PlayerInfo.Card.GetCardIdxById( uniqueID );
			}
			else
			{
				m_CardIdx = InvalidCardIdx;
			}
			// 決定したら Lock 解除
			MCUIManager.SharedInstance.LockInput = true;
			PSP2KeyInput.BlockInputFor( 1.0f, false );			// 局所ブロックにするのは次の瞬間
			this.Invoke("DisposePSP2Cursor", 0.5f);	// カーソルデータを破棄 ＆ Windowごとの処理を初期化			
		};
		m_Scroll = m_UIScroll.getAJUICardScroll();
		m_Scroll.DidUpdate += delegate(CardInfo focusCardInfo) {
			_DeckEquipView.UpdateIconInfo(focusCardInfo);
		};
		
		// On the end of the slide-in this shows the focused card's equipment, lets Update start
		// driving the icon, and unlocks input 0.1 s later.
		m_UIScroll.DidEnd	= delegate()
		{
			// フォーカスされたカードIndexからこのカードで装備できる装備を探す
			CardInfo focusCard = GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Scroll.getFocusUid());
			_DeckEquipView.UpdateIconInfo(focusCard);
			_DeckEquipView.SetEquippedTextActive(true);
			
			m_IsDisplayButton = true;
			this.Invoke("MoveEnd", 0.1f);
		};
		
		InitPSP2Cursor( 20, m_UIScroll, m_Scroll);
	}
	
	void SetMoveOut()
	{
		m_CardIdx = InvalidCardIdx;
		// The skip flag is set before the reference is dropped; clearing m_IsDisplayButton stops
		// Update from touching the icon.
		m_Scroll.cardScrollSkip = true;	// ジャンプのみ
		m_Scroll = null;
		m_IsDisplayButton = false;
		
		_DeckEquipView.SetIconActive(false);
		_DeckEquipView.SetEquippedTextActive(false);
		
		m_UIScroll.Out();
		// The end callback is replaced after Out is called; when it fires, the scroll is closed
		// and input is unlocked 0.1 s later.
		m_UIScroll.DidEnd = delegate() {
			AnimEnd();
			this.Invoke("DisposePSP2Cursor", 0.1f);	// カーソルデータを破棄 ＆ Windowごとの処理を初期化			
		};
	}
	
	// 装備編集を開く前準備
	private void EntryEditEquip()
	{
		// Does nothing when no card is focused.
		CardInfo basedCard = GameMng.Inst.PlayerInfo.Card.GetCardByID(m_Scroll.getFocusUid());
		if (basedCard == null) return;
		
		// 表示をすべて消す
		GraphicsMng.Inst.Fade.Out(0.3f);
		
		// The controller and the scroll are hidden only once the fade-out has ended, and then the
		// editor opens for the focused card with BackEditEquip as its return callback.
		GraphicsMng.Inst.Fade.DidEnd = delegate() {
			// 表示をすべて消す
			CEquipmentController.Inst.SetActive(false);
			m_UIScroll.UIStatusL.gameObject.SetActive(false);
			m_UIScroll.gameObject.SetActive(false);
			CEquipmentController.Inst.OpenEquipment(basedCard, BackEditEquip);
		};
	}
	
	// 装備編集から戻ってきた
	private void BackEditEquip(UIAtlas loadtedAtlas)
	{
		string msg = Localization.Localize("RECENT_FIX_MESSAGE_011", m_SelectDeckIndex);
		CEquipmentController.Inst.Dispose(m_Scene.gameObject, "Return", msg);	// Resultメッセージからの戻り情報は受け取らない
		
		CEquipmentController.Inst.SetActive(true);
		m_UIScroll.gameObject.SetActive(true);
		m_UIScroll.UIStatusL.gameObject.SetActive(true);
		
		// Redraws the scroll with details forced on, then refreshes the icon from the focused card
		// with the atlas the editor passed back.
		m_Scroll.DispUpdate(forceDispDetail: true);
		
		// 現在のフォーカスされたカード情報で更新
		CardInfo focusCard = m_Scroll.getFocusCard();
		_DeckEquipView.UpdateIconInfo(focusCard, loadtedAtlas);
		
		// Gives key focus back to the scroll's card cursor before the fade-in.
		PSP2KeyInput.SetCurrentCursor(m_Scroll.CursorCard);
		
		GraphicsMng.Inst.Fade.In(0.3f);
	}
	
// ===========================================================================================
	
	// カード選択画面用カーソルの初期化
	void InitPSP2Cursor(int layerID, UICardScroll uiCardScroll, AJUICardScroll cardScroll )
	{
	}
	
	void DisposePSP2Cursor()
	{
		MoveEnd();
	}
	
	// カード選択画面終了。
	void MoveEnd()
	{
		// Lifts both the UI lock and the key block set in SetMove and the select callback; a
		// duration of zero ends the block.
		MCUIManager.SharedInstance.LockInput = false;
   	 	PSP2KeyInput.BlockInputFor( 0.0f, false );		// 局所ブロック解除
	}
}
