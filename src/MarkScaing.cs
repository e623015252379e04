/*
 * Drives the marker overlays on one card: gear, deck icon or number, selected and no-trade labels,
 * and a reincarnation mark. Both Set methods call Init on first use, which records the mark's base
 * transform and shows an empty field-deck state. While m_bUpdate is true (the card is in deck
 * slots 0 to 9, or has been reincarnated), Update counter-scales the deck icon and the
 * reincarnation mark whenever the card's own scale is below 1, keeping their size on screen, and
 * resets them at scale 1 or more.
 */
using UnityEngine;

public class MarkScaing : MonoBehaviour {
	
	bool m_bUpdate = false;
	bool m_bInit = false;

	[SerializeField] MarkScaingText   m_SpriteSelectedScript;
	[SerializeField] MarkScaingText   m_SpriteNoTradeScript;
	[SerializeField] UISprite         m_SpriteReDeathMark;
	[SerializeField] float            reDeathRepositionY;
	[SerializeField] MarkScaingDeckIcon m_DeckIcon;
	[SerializeField] MarkScaingGear     m_Gear;

	float m_ReDeathMarkAlpha;
	Vector3 m_reDeathMarkBaseScale = new Vector3();
	Vector3 m_reDeathMarkBasePosition = new Vector3();

	void Init()
	{
		// Init only runs once; later calls return immediately.
		if( !m_bInit){
			m_bInit = true;
		}else{
			return;
		}

		m_reDeathMarkBaseScale = m_SpriteReDeathMark.transform.localScale;
		m_reDeathMarkBasePosition = m_SpriteReDeathMark.transform.localPosition;

		m_SpriteSelectedScript.alpha = 0.0f;
		m_SpriteNoTradeScript.alpha = 0.0f;
		
		m_DeckIcon.Init();

		// With a null card the deck position stays -1, so the gear, the deck icons and the
		// reincarnation mark all start hidden.
		SetCardMarkers(PlayerDeckInfo.EDeckType.eField,null ,true);
	}
		
	void Update()
	{
		// The alpha is applied every frame even when scaling is off, so dispOffAllMarkers still
		// takes effect.
		m_SpriteReDeathMark.alpha = m_ReDeathMarkAlpha;

		if( !m_bUpdate ) {
			return;
		}

		float scale = transform.localScale.x;

		if( scale < 1.0f){
			m_DeckIcon.scalingTransform( scale );
			// For example, scale 0.5 doubles the mark's scale, so its size on screen stays the
			// same.
			m_SpriteReDeathMark.transform.localScale    = new Vector3( m_reDeathMarkBaseScale.x / scale , m_reDeathMarkBaseScale.y/scale , 1.0f );
			// The factor (scale-0.345)*1.5267175 is 0 at scale 0.345 and about 1 at scale 1, so Y
			// slides from its base value toward reDeathRepositionY; at scale 0.6725 it is about
			// halfway.
			m_SpriteReDeathMark.transform.localPosition = new Vector3(m_reDeathMarkBasePosition.x , m_reDeathMarkBasePosition.y + (reDeathRepositionY - m_reDeathMarkBasePosition.y) *((scale - 0.345f)*1.5267175f) , m_reDeathMarkBasePosition.z  );
		}else{
			// At scale 1 or more the mark is pinned at reDeathRepositionY, which is where the
			// interpolation ends.
			ResetTrasform();
		}
	}

	public void SetCardMarkers(PlayerDeckInfo.EDeckType type , CardInfo cardInfo, bool isNoDispGear)
	{
		if(!m_bInit){
			Init();
		}

		DeckInfo deck = AppMng.Inst.GameMng.PlayerInfo.Deck.GetDeckByType( type );

		int deckPosition = -1;
		int reincarnateCount = 0;

		if(cardInfo != null){
			deckPosition = deck.SeekCard( cardInfo );
			reincarnateCount = cardInfo.ReincarnateCount;
		}

		// Only the first ten deck positions count as being in the deck.
		m_bUpdate = deckPosition >= 0 && deckPosition < 10;

		m_Gear.setGearIcon(cardInfo,isNoDispGear);

		m_DeckIcon.setDeckIcon(type,deckPosition);
		
		if( reincarnateCount != 0 ){
			m_ReDeathMarkAlpha = 1.0f;
			m_SpriteReDeathMark.gameObject.SetActive(true);
			// A reincarnated card needs per-frame scaling even when it is outside the deck.
			m_bUpdate = true;
		} else {
			m_ReDeathMarkAlpha = 0.0f;
		}

	}

	public void SetCardMarkersAllDeck(bool selected , bool noTrade, CardInfo cardInfo, bool isNoDispGear )
	{
		if(!m_bInit){
			Init();
		}
		
		m_Gear.setGearIcon(cardInfo,isNoDispGear);

		// True when the card sits in the first ten slots of either the field deck or the arena
		// deck.
		m_bUpdate = m_DeckIcon.setDeckMark(cardInfo);

		int reincarnateCount = 0;
		if(cardInfo == null){
			// A null card forces both labels off.
			noTrade = false;
			selected = false;
		}else{
			reincarnateCount = cardInfo.ReincarnateCount;
		}

		if( noTrade ) {
			m_SpriteNoTradeScript.alpha = 1.0f;
			m_SpriteNoTradeScript.gameObject.SetActive(true);
		} else {
			m_SpriteNoTradeScript.alpha = 0.0f;
		}

		if( selected ) {
			m_SpriteSelectedScript.alpha = 1.0f;
			m_SpriteSelectedScript.gameObject.SetActive(true);
		} else {
			m_SpriteSelectedScript.alpha = 0.0f;
		}

		if( reincarnateCount != 0 ){
			m_ReDeathMarkAlpha = 1.0f;
			m_SpriteReDeathMark.gameObject.SetActive(true);
			m_bUpdate = true;
		} else {
			m_ReDeathMarkAlpha = 0.0f;
		}
		
	}

	public void dispOffAllMarkers()
	{
		m_Gear.dispOffGearIcon();
		m_DeckIcon.dispOffDeckIcon();

		// Scaling is left on; only the alphas and the icons are cleared.
		m_ReDeathMarkAlpha = 0.0f;

		m_SpriteSelectedScript.alpha = 0.0f;
		m_SpriteNoTradeScript.alpha = 0.0f;
	}
	private void ResetTrasform()
	{
		m_DeckIcon.resetTrasform();
		m_SpriteReDeathMark.transform.localScale = m_reDeathMarkBaseScale;
		m_SpriteReDeathMark.transform.localPosition = new Vector3( m_reDeathMarkBasePosition.x , reDeathRepositionY , m_reDeathMarkBasePosition.z  );
	}

}
