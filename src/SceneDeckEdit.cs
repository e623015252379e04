/*
 * Deck edit screen. Start picks the deck type from the previous scene: the colosseum gives the
 * arena deck, anything else the field deck with a return to zombie select. It then builds the two
 * edit modes and draws the deck. Only one mode runs at a time, in m_Current. Update drives it each
 * frame and, when it reports eRetModeTop, closes it and redraws. Return first backs out of a
 * running mode. At the top it sends DECK_UPDATE only when something changed, and in the tutorial
 * deck steps it completes the recorded revision before leaving.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// デッキ編集画面。コロシアムから来たらアリーナデッキ、それ以外はフィールドデッキを編集する。
/// 枠を押すとカード選び(EditExecEdit)、詳細(EditExecDetail)のモードを動かし、戻ると
/// トップへ。おまかせ編成は前後のステータスを比べて確認する。画面を出るとき、変わったデッキを
/// DECK_UPDATE で送る。
/// </summary>
public class SceneDeckEdit : SceneBase
{
	[SerializeField] private DeckEditMenu	m_DeckEditMenu;
	[SerializeField] private GameObject		m_EditObject;		// EditSelectUI
	[SerializeField] private GameObject		m_DetailObject;		// CardDetail

	private IEditExecute[]	m_Execs;
	private IEditExecute	m_Current;
	private EventNoticer	m_Noticer = new EventNoticer();
	private Define.EScene	m_ReturnScene;
	private bool			m_IsChanged;
	// チュートリアルのデッキ編成の段階なら、送ったあとに済ませるリビジョン(それ以外は eMax)
	private TutorialDefine.ETutorialRivision m_TutorialBorder = TutorialDefine.ETutorialRivision.eMax;

	public DeckEditMenu DeckEditMenu	{ get { return m_DeckEditMenu; } }

	private PlayerDeckInfo Decks	{ get { return GameMng.Inst.PlayerInfo.Deck; } }

	private void Start()
	{
		m_ReturnScene = AppMng.Inst.PreScene == Define.EScene.eColosseum ? Define.EScene.eColosseum : Define.EScene.eZombieSelect;

		UIInfobar infobar = UIInfobar.Attach( INFO_BAR, UIBase );
		infobar.Init( true );
		infobar.SetBntFunction( gameObject, "Return" );

		// StartExec indexes this array by (int)EExecType, so its order must match those values.
		m_Execs = new IEditExecute[] { new EditExecEdit( m_EditObject ), new EditExecDetail( m_DetailObject ) };
		foreach( IEditExecute exec in m_Execs )
		{
			exec.Init();
		}
		// クエスト完了後にコロシアムから来たら、アリーナデッキの編成の段階へ
		if( !TutorialMng.Inst.IsEnd && m_ReturnScene == Define.EScene.eColosseum && TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eInColiseum && TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eQuestComplete ) )	TutorialMng.Inst.Done();
		if( !TutorialMng.Inst.IsEnd && TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eDeckFieldEdit )	m_TutorialBorder = TutorialDefine.ETutorialRivision.eDeckFieldComplete;
		if( !TutorialMng.Inst.IsEnd && TutorialMng.Inst.GetDone() == (int)TutorialDefine.ETutorialEvent.eDeckColEdit )	m_TutorialBorder = TutorialDefine.ETutorialRivision.eDeckAreanaComplete;
		// This shared context is read by the modes and by every deck lookup in this class, so it
		// must be set before the first DispUpdate.
		IEditExecute.ExecContext.DeckType = m_ReturnScene == Define.EScene.eColosseum ? PlayerDeckInfo.EDeckType.eArena : PlayerDeckInfo.EDeckType.eField;
		m_DeckEditMenu.DispUpdate( Decks.GetDeckByType( IEditExecute.ExecContext.DeckType ) );

		if( !TutorialMng.Inst.IsEnd )
		{
			UIDeckTutorial.Create().Display( true );
		}
	}

	private void Update()
	{
		if( m_Current == null )
		{
			return;
		}
		if( m_Current.Update( m_Noticer ) == IEditExecute.EExecResult.eRetModeTop )
		{
			// Leaving edit mode by its own finish, not through Return, counts as a change.
			if( m_Current.ExecType == IEditExecute.EExecType.eTypeEdit && !m_Current.isReturn )
			{
				m_IsChanged = true;
			}
			m_Current.Close();
			m_Current.isReturn = false;
			m_Current = null;
			m_DeckEditMenu.DispUpdate( Decks.GetDeckByType( IEditExecute.ExecContext.DeckType ) );
		}
	}

	private void StartExec( IEditExecute.EExecType type )
	{
		m_Current = m_Execs[(int)type];
		m_Current.isReturn = false;
		m_Current.Start();
	}

	// 枠のボタン: その枠のカードを選ぶ
	private void OnSlot( GameObject slot )
	{
		int idx = m_DeckEditMenu.GetSlotIndex( slot );
		// Ignored while a mode runs or when the object is not a known slot (index below 0).
		if( m_Current != null || idx < 0 )
		{
			return;
		}
		IEditExecute.ExecContext.DeckIdx = idx;
		m_Noticer.DeckIdx = idx;
		StartExec( IEditExecute.EExecType.eTypeEdit );
	}

	// 枠の詳細ボタン: その枠のカードの詳細
	private void OnSlotDetail( GameObject button )
	{
		// The detail button sits under its slot, so the slot is looked up through the button's
		// parent.
		int idx = m_DeckEditMenu.GetSlotIndex( button.transform.parent.gameObject );
		CardInfo card = idx < 0 ? null : Decks.GetDeckByType( IEditExecute.ExecContext.DeckType ).GetCardByIdx( idx );
		if( m_Current != null || card == null )
		{
			return;
		}
		IEditExecute.ExecContext.DetailCard = card;
		StartExec( IEditExecute.EExecType.eTypeDetail );
	}

	// おまかせ編成: アリーナのデッキはリーグを選ばせ、そのリーグのデッキを組む
	private void OnAutoEdit()
	{
		if( m_Current != null )
		{
			return;
		}
		DeckAutoEditor editor = new DeckAutoEditor( GameMng.Inst.PlayerInfo.Card.GetCardAry() );
		// Before the tutorial ends, the auto deck is built as the tutorial deck.
		DeckAutoEditor.EDeckType deckType = TutorialMng.Inst.IsEnd ? DeckAutoEditor.EDeckType.eField : DeckAutoEditor.EDeckType.eTutorial;
		if( IEditExecute.ExecContext.DeckType != PlayerDeckInfo.EDeckType.eArena )
		{
			AutoEdit( editor.GetDeck( deckType ) );
			return;
		}
		UIColosseumTypeWnd wnd = UIColosseumTypeWnd.Open();
		// For the arena deck, the beginner choice builds the field or tutorial deck, and tapping a
		// league builds that league's deck.
		wnd.DidBeginner += () => AutoEdit( editor.GetDeck( deckType ) );
		wnd.DidTap = ( league ) => AutoEdit( editor.GetDeck( league ) );
		wnd.SingleLeagueSettings();
	}

	// 前後のステータスを見せて、OK なら入れ替える
	private void AutoEdit( DeckInfo next )
	{
		PlayerDeckInfo.EDeckType type = IEditExecute.ExecContext.DeckType;
		DeckInfo prev = Decks.GetDeckByType( type );
		UIAutoEdit popup = UIAutoEdit.Open( new ParamSub( prev ), new ParamSub( next ) );
		popup.DidOk += () =>
		{
			// The deck is replaced and marked changed only on OK; No leaves the old deck in place.
			Decks.SetDeckByType( type, next );
			m_IsChanged = true;
			m_DeckEditMenu.DispUpdate( next );
			popup.Dispose();
		};
		popup.DidNo += () => popup.Dispose();
	}

	// 戻る(インフォバー・装備画面から): モード中ならトップへ、トップなら送って前の画面へ
	private void Return()
	{
		if( m_Current != null )
		{
			// This only flags the running mode. Update closes it once the mode reports a return,
			// and edit mode then does not set m_IsChanged.
			m_Current.isReturn = true;
			return;
		}
		if( !m_IsChanged )
		{
			AppMng.Inst.SetNextScene( m_ReturnScene );
			return;
		}
		PlayerDeckInfo.EDeckType type = IEditExecute.ExecContext.DeckType;
		ReqApiDeckUpdate req = (ReqApiDeckUpdate)NetCommand.REQ_API_DECK_UPDATE.ToRequest();
		req.deck_type = (int)type;
		req.card_list = Decks.GetDeckByType( type ).GetCardIDAry();
		// On failure the screen stays, and a later Return sends the deck again.
		ZALDENEXNetAPI.Send( req, ( bool success ) =>
		{
			if( !success )
			{
				return;
			}
			Decks.UpdateType = type;
			if( m_TutorialBorder == TutorialDefine.ETutorialRivision.eMax )
			{
				AppMng.Inst.SetNextScene( m_ReturnScene );
				return;
			}
			// チュートリアルのデッキが決まった: 段階を済ませてコロシアムへ、ハブからはホームへ(ハブは戻れないので)
			TutorialMng.Inst.RequestPlayerIncrementTutorial( m_TutorialBorder, () => AppMng.Inst.SetNextScene( m_ReturnScene == Define.EScene.eColosseum ? m_ReturnScene : Define.EScene.eHome ) );
		} );
	}
}
