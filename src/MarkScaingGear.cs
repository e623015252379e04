using UnityEngine;

/// <summary>
/// Shows a card's equipped gear: base sprites, an icon from ItemIconAtlas chosen by template id,
/// localized level text and a favorite mark. Everything is hidden when the card is null,
/// isNoDispGear is set, or the card has nothing equipped.
/// </summary>
public class MarkScaingGear : MonoBehaviour {

	[SerializeField] UISprite      m_GearBase;
	[SerializeField] UISprite      m_GearBase2;
	[SerializeField] UISprite      m_GearIcon;
	[SerializeField] UILabel       m_LavelLV;
	[SerializeField] UISprite      m_MarkFavorite;

	private ItemIconAtlas m_Atlas = new ItemIconAtlas();

	public void dispOffGearIcon()
	{
		// Hiding sets the icon's alpha to zero and disables the sprites, and showing reverses
		// both.
		m_GearIcon.alpha = 0.0f;

		m_GearBase.enabled = false;m_GearBase2.enabled = false;
		m_GearIcon.enabled = false;
		m_MarkFavorite.enabled = false;
		m_LavelLV.text = string.Empty;
	}

	public void setGearIcon(CardInfo cardInfo, bool isNoDispGear)
	{
		if(cardInfo == null || isNoDispGear) {
			dispOffGearIcon();
			return;
		}

		if( ! cardInfo.IsEquipped ){
			dispOffGearIcon();
			return;
		}
		
		//-----------------------------------------
		
		EquipInfo equip = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( cardInfo.EquippedIndex );
		// The gear comes from the player's equipment list, looked up by the card's EquippedIndex.
		m_GearIcon.alpha = 1.0f;
		
		m_GearBase.enabled = true;m_GearBase2.enabled = true;
		m_GearIcon.enabled = true;
		m_LavelLV.text = equip.GetLevelLocalizedText(false);
		
		m_Atlas.SetSprite( m_GearIcon, null , ItemIconAtlas.IconSizeType.eNormalM, equip.EquipTemplateID, EquipDefine.ESpriteType.eIcon );
		
		if(equip.IsFavorite){
			m_MarkFavorite.enabled = true;
		}else{
			m_MarkFavorite.enabled = false;
		}
	}
		
		
	
}
