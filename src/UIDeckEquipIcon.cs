/*
 * Shows the equipment on a card: the gear icon, its level label and a favourite mark, or the
 * _TextGearEquip sprite when nothing is equipped. The card overload of UpdateIconInfo turns a card
 * into an equipment index, with -1 for none. The index overload looks up the item and draws it
 * either from an atlas passed in or through ItemIconAtlas. Init must run first, since it builds
 * the label and sprite maps and the atlas helper.
 */
using UnityEngine;

public class UIDeckEquipIcon : MCView
{
	[SerializeField] private UISprite _TextGearEquip;
	[SerializeField] private TweenScale _IconAnimTween;
	
	private bool m_IsEquipped;
	
	private ItemIconAtlas m_Atlas;
	
	public void Init()
	{
		InitInternalLabel();
		InitInternalSprite();
		m_Atlas = new ItemIconAtlas();
		
		if (_IconAnimTween != null)
		{
			_IconAnimTween.enabled = false;
		}
		SetIconDisplay(false);
	}
	
	public void SetActive(bool isActive)
	{
		if (_TextGearEquip != null)
		{
			// The text shows only while the icon is active and the card has no equipment; an
			// active icon with gear equipped gives alpha 0.
			_TextGearEquip.alpha = (isActive && m_IsEquipped == false ? 1f : 0f);
		}
		this.gameObject.SetActive(isActive);
	}
	
	public void UpdateIconInfo(CardInfo cardInfo, UIAtlas loadedAtlas)
	{
		if( cardInfo == null )
		{
			// A null card is drawn as a card with no equipment.
			UpdateIconInfo(-1, loadedAtlas);
			return;
		}
		// 装備中かどうか
		m_IsEquipped = cardInfo.IsEquipped;
		if (_TextGearEquip != null)
		{
			_TextGearEquip.alpha = (this.gameObject.activeSelf && m_IsEquipped == false ? 1f : 0f);
		}
		if (m_IsEquipped == false)
		{
			UpdateIconInfo(-1, loadedAtlas);
			return;
		}
		UpdateIconInfo(cardInfo.EquippedIndex, loadedAtlas);
	}
	
	public void UpdateIconInfo(int equipIndex, UIAtlas loadedAtlas)
	{
		EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(equipIndex);
		
		// When the lookup finds nothing, the icon is hidden and the level text is cleared.
		if( equipInfo == null )
		{
			SetIconDisplay(false);
			return;
		}
		
		Labels["Label_LV"].text = equipInfo.GetLevelLocalizedText(/* withBracket = */ false);
		
		SetIconDisplay(true);
		
		if (loadedAtlas != null)
		{
			// 装備画面で読み込んだアトラスを使う
			Sprites["GearIcon"].atlas = loadedAtlas;
			Sprites["GearIcon"].spriteName = ItemIconAtlas.GetEquipIconName(equipInfo.EquipIndex);
		}
		else
		{
			// 通常の読み込み
			Sprites["GearIcon"].enabled = false;
			m_Atlas.SetSprite(Sprites["GearIcon"], null, 12, equipInfo.EquipTemplateID, EquipDefine.ESpriteType.eIcon);
		}
		// This overrides the favourite mark that SetIconDisplay has just enabled.
		Sprites["Mark_Favorite"].enabled = equipInfo.IsFavorite;
	}

	/// <summary>
	/// アイコンのアニメーション開始
	/// </summary>
	public void PlayAnimScale()
	{
		if (_IconAnimTween == null) return;
		_IconAnimTween.Reset();
		_IconAnimTween.enabled = true;
		_IconAnimTween.Play(true);
	}

	/// <summary>
	/// アイコンのアニメーション停止
	/// </summary>
	public void StopAnimScale()
	{
		if (_IconAnimTween == null) return;
		_IconAnimTween.Reset();
		_IconAnimTween.enabled = false;
	}
	
	void Start()
	{
	}

	void Update()
	{
	}
	
	void SetIconDisplay(bool isDisplay)
	{
		Sprites["GearBase2"].enabled = isDisplay;
		Sprites["GearIcon"].enabled = isDisplay;
		Sprites["Mark_Favorite"].enabled = isDisplay;
		
		if (_TextGearEquip != null)
		{
			// The text sprite is always in the opposite state to the gear sprites.
			_TextGearEquip.enabled = (isDisplay == false);
		}
		
		if (isDisplay == false) Labels["Label_LV"].text = string.Empty;
	}
	
}
