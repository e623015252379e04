/*
 * Shows a card's deck membership. The all-deck view uses icons for field and arena membership, and
 * the single-deck view uses a numbered mark for the card's slot. Only positions 0 to 9 count. Init
 * runs once: it hides everything, makes the sprites pixel-perfect and records the default local
 * position that scaling works from.
 */
using UnityEngine;

public class MarkScaingDeckIcon : MonoBehaviour {

	bool m_bInit = false;

	[SerializeField] UISprite m_IconColosseum;
	[SerializeField] UISprite m_IconField;

	[SerializeField] UISprite m_MarkColosseum;
	[SerializeField] UISprite m_MarkField;

	Vector3 m_DefaultPos = new Vector3();
	
	public void Init()
	{
		if(!m_bInit){
			m_bInit = true;
		}else{
			return;
		}

		dispOffDeckIcon();
		
		m_IconColosseum.MakePixelPerfect();
		m_IconField.MakePixelPerfect();
		m_MarkColosseum.MakePixelPerfect();
		m_MarkField.MakePixelPerfect();

		m_DefaultPos = transform.localPosition;
	}

	public void dispOffDeckIcon()
	{
		m_IconColosseum.enabled = false;
		m_IconField.enabled = false;
		m_MarkColosseum.enabled = false;
		m_MarkField.enabled = false;
	}

	public bool setDeckMark(CardInfo cardInfo)
	{
		DeckInfo deckField   = AppMng.Inst.GameMng.PlayerInfo.Deck.FieldDeck;
		DeckInfo deckArena   = AppMng.Inst.GameMng.PlayerInfo.Deck.ArenaDeck;
		
		int deckPositionField      = deckField.SeekCard( cardInfo );
		int deckPositionColosseum  = deckArena.SeekCard( cardInfo );

		dispOffDeckIcon();

		float posX = 0.0f;
		bool  isUpdate = false;

		bool isField = deckPositionField >= 0 && deckPositionField < 10;
		// When the field icon is shown, the colosseum icon moves to x=44 so both fit side by side;
		// otherwise it sits at x=0.
		if( isField ) {
			m_IconField.alpha = 1.0f;
			m_IconField.enabled   = true;
			posX = 44.0f;
			isUpdate = true;
		}
		
		bool isColosseum = deckPositionColosseum >= 0 && deckPositionColosseum < 10;
		if( isColosseum ) {
			m_IconColosseum.alpha = 1.0f;
			m_IconColosseum.enabled   = true;
			isUpdate = true;
		}
		
		m_IconColosseum.transform.localPosition = new Vector3(posX,0.0f,0.0f);

		return isUpdate;
	}

	public void setDeckIcon(PlayerDeckInfo.EDeckType type , int deckPosition)
	{
		dispOffDeckIcon();
		if( deckPosition >= 0 && deckPosition < 10 )
		{
			// The slot becomes 1-based with two digits: field position 2 gives
			// "card_icon_number_F03", and position 9 gives "10".
			deckPosition++;
			if( type == PlayerDeckInfo.EDeckType.eField) {
				m_MarkField.alpha = 1.0f;
				m_MarkField.enabled  = true;
				m_MarkField.spriteName = "card_icon_number_F" + deckPosition.ToString( "00" ) ;
			}else{
				m_MarkColosseum.alpha = 1.0f;
				m_MarkColosseum.enabled  = true;
				m_MarkColosseum.spriteName = "card_icon_number_" + deckPosition.ToString( "00" ) ;
			}
		}
	}
	public void resetTrasform()
	{
		transform.localScale =Vector3.one;
		transform.localPosition = m_DefaultPos;
	}
	public void scalingTransform(float scale)
	{
		// Cancels the parent's scale and pushes x outward; with a default x of 20 and scale 0.5, x
		// becomes 30.
		transform.localScale    = new Vector3(1.0f/scale , 1.0f/scale , 1.0f );
		transform.localPosition = new Vector3(m_DefaultPos.x + m_DefaultPos.x * ( 1.0f - scale ) ,m_DefaultPos.y , m_DefaultPos.z  );
	}
	
}
