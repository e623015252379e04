/*
 * Holds the state the deck-edit steps share: the deck type being edited, the card to show in the
 * detail view, and the selected deck index.
 */
using UnityEngine;

public class DeckEditContext
{
    private PlayerDeckInfo.EDeckType m_DeckType;
    public PlayerDeckInfo.EDeckType DeckType
    {
        get { return m_DeckType; }
        set { m_DeckType = value; }
    }
    
    private CardInfo m_DetailCard;
    public CardInfo DetailCard
    {
        get { return m_DetailCard; }
        set { this.m_DetailCard = value; }
    }

    private int	m_iSelectDeckIdx;
    public int DeckIdx
	{
        get { return m_iSelectDeckIdx; }
        set { this.m_iSelectDeckIdx = value; }
	}
}
