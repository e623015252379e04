/*
 * Shows each deck slot's card name and level on its button label, and maps a pressed slot button
 * back to its slot number; DispUpdate reads DeckInfo by the same index as m_Slots.
 */
using UnityEngine;

/// <summary>
/// デッキ編集画面のトップ: デッキ枠(DeckInfo.Capacity 個)のボタンとおまかせ編成のボタン。
/// 枠のボタンの UIButtonMessage はシーンの OnSlot を押された枠の GameObject 付きで呼ぶ。
/// </summary>
public class DeckEditMenu : MonoBehaviour
{
	[SerializeField] private GameObject[]		m_Slots = new GameObject[0];
	[SerializeField] private PSP2CursorBase	m_CursorAutoEdit;

	public PSP2CursorBase CursorAutoEdit	{ get { return m_CursorAutoEdit; } }

	// 枠のボタンから番号を得る(見つからなければ -1)
	public int GetSlotIndex( GameObject slot )
	{
		return System.Array.IndexOf( m_Slots, slot );
	}

	// 枠ごとにカード名とレベル(空きは空欄)
	public void DispUpdate( DeckInfo deck )
	{
		for( int i = 0; i < m_Slots.Length; ++i )
		{
			CardInfo card = deck.GetCardByIdx( i );
			// Each slot must have a UILabel under it; an empty slot shows a blank label.
			m_Slots[i].GetComponentInChildren<UILabel>().text = card != null ? card.BaseCard.Name + " Lv" + card.Level.ToString() : string.Empty;
		}
	}
}
