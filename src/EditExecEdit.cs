/*
 * Lets the player place a card into a deck slot. Init stores the selection UI and hides it, so it
 * must run before Start, which shows the UI for the context's deck type. Each Update waits until a
 * card is picked, then sets it into the slot given by the event, or removes it if it is already
 * there, and writes the deck back.
 */
using UnityEngine;

public class EditExecEdit : IEditExecute
{
    private EditSelectUI	m_UI;

    public EditExecEdit( GameObject modeObj ) : base( EExecType.eTypeEdit, modeObj ) {}

    public override void Init()
    {
        m_UI = ModeObject.GetComponent<EditSelectUI>();
        m_UI.SetDisp( false );
    }

    public override void Start()
    {
        m_UI.SetDeckType( ExecContext.DeckType );
        m_UI.SetDisp( true );
        m_UI.SetMove( EditSelectUI.EMoveDir.eUp, ExecContext.DeckIdx );
    }

    public override EExecResult Update(EventNoticer eventer)
    {
        if( isReturn == true ) {
			return EExecResult.eRetModeTop;
		}

        DeckInfo lDeck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType( ExecContext.DeckType );

		int lBaseIndex = m_UI.GetCardIdx(0);

        // -1 means no card has been picked yet, so the step keeps running.
        if( lBaseIndex == -1 ) {
            return EExecResult.eRetEmpty;
        }

        // 枠に入っているカードをもう一度選んだら枠から外す、それ以外は付け替える.
        CardInfo lCard = GameMng.Inst.PlayerInfo.Card.GetCardByIdx( lBaseIndex );
        // Picking the card that already sits in that slot empties the slot; any other pick is set
        // into the slot.
        if( lCard != null && lDeck.SeekCard( lCard ) == (int)eventer.DeckIdx ) {
            lDeck.RemoveCardByIndex( (int)eventer.DeckIdx );
        } else {
            lDeck.SetCard( (int)eventer.DeckIdx, lBaseIndex );
        }
        lDeck.UpdateDeck();

        GameMng.Inst.PlayerInfo.Deck.SetDeckByType( ExecContext.DeckType , lDeck );
        
		return EExecResult.eRetModeTop;
    }

    public override void Close()
    {
        m_UI.SetDisp( true );
        m_UI.SetMove( EditSelectUI.EMoveDir.eDown, 0 );
    }
}
