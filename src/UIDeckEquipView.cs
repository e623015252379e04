/*
 * A thin wrapper around one UIDeckEquipIcon and an equipped-text object. It passes on show, hide
 * and update calls, and runs the action given to Init when the edit-equip button sends
 * onEditEquipButton.
 */
using UnityEngine;

public class UIDeckEquipView : MonoBehaviour
{
	[SerializeField] private UIDeckEquipIcon _DeckEquipIcon;
	
	[SerializeField] private GameObject _PSP2EquippedText;
	[SerializeField] private UIPSP2KeyMessage _PSP2KeyMessage;
	
	System.Action m_DidSelect;
	
	public void Init(System.Action didSelect)
	{
		m_DidSelect = didSelect;
		
		_DeckEquipIcon.Init();
		
		SetIconActive(false);
		
		SetEquippedTextActive(false);
	}
	
	public void SetIconActive(bool isActive)
	{
		_DeckEquipIcon.SetActive(isActive);
	}
	
	public void SetEquippedTextActive(bool isActive)
	{
		if (_PSP2EquippedText != null)
		{
			_PSP2EquippedText.SetActive(isActive);
		}
	}
	
	public void UpdateIconInfo(CardInfo cardInfo, UIAtlas loadedAtlas = null)
	{
		// The icon is made active first, since its UpdateIconInfo works out the text alpha from
		// activeSelf.
		_DeckEquipIcon.SetActive(true);
		_DeckEquipIcon.UpdateIconInfo(cardInfo, loadedAtlas);
	}

	void Start()
	{
	}

	void Update()
	{
	}
	
	void onEditEquipButton()
	{
		if (m_DidSelect != null)
		{
			m_DidSelect();
		}
	}
}
