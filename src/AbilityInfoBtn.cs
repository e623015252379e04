/*
 * One ability slot on a status screen: it shows an ability's name, or hides itself and clears
 * IsDisp when there is none.
 */
using UnityEngine;

/// <summary>
/// ステータス画面のアビリティ1枠のボタン。アビリティ名と背景を持ち、空き枠は非表示(IsDisp が false)。
/// </summary>
public class AbilityInfoBtn : MonoBehaviour
{
	[SerializeField] private UILabel		m_AbilityName;
	[SerializeField] private UISprite		m_Background;
	[SerializeField] private PSP2CursorBase	m_Cursor;

	public UILabel AbilityName		{ get { return m_AbilityName; } }
	public PSP2CursorBase Cursor	{ get { return m_Cursor; } }
	public bool IsDisp				{ get; private set; }

	// カードの idx 番目のアビリティ(無ければ枠を消す)
	public void SetAbilityName( MergeCardInfo card, int idx )
	{
		// A null card or a no-data card hides the slot, and so does a null result from GetAbility.
		SetAbilityName( ( card == null || card.IsNoData ) ? null : card.Card.CardAbility.GetAbility( idx ) );
	}

	public void SetAbilityName( AbilityInfo ability )
	{
		if( ability == null )
		{
			AbilityButtonOff();
			return;
		}
		// IsDisp is set together with activation so callers can tell shown slots from hidden ones.
		IsDisp = true;
		gameObject.SetActive( true );
		m_AbilityName.text = ability.Name;
	}

	public void AbilityButtonOff()
	{
		IsDisp = false;
		m_AbilityName.text = string.Empty;
		gameObject.SetActive( false );
	}

	public void ChangeAbirityNameColor( Color color )
	{
		m_AbilityName.color = color;
	}

	public void ChangeBackgroundColor( Color color )
	{
		m_Background.color = color;
	}
}
