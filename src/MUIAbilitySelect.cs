/*
 * Shows the card's three ability slots beside the new ability so the player can pick which slot to
 * give up. Open loads the prefab, attaches this component and fills the labels. A slot button
 * records its index only when the card really has an ability there, and that is what enables OK.
 * OK raises DidOk with the slot and the new ability's name but leaves the window open, so the
 * listener or the static Close must destroy it. Cancel raises DidClose(false) and then destroys
 * the window itself.
 */
using System;
using UnityEngine;

/// <summary>
/// アビリティが3つ埋まっているカードに新しいアビリティを覚えさせるとき、忘れる枠を選ぶウィンドウ。
/// 枠を選んで OK で DidOk(true, 選んだ枠と新しいアビリティ名)、やめるで DidClose(false)。
/// </summary>
public class MUIAbilitySelect : MCView
{
	public event Action<bool> DidClose;
	public event Action<bool, ZMRAbilityIdx> DidOk;

	private AbilityInfo		m_NewAbility;
	/// <summary>
	/// -1 means no slot is picked, and BtnOk_OnClick ignores clicks until Select stores a real
	/// index.
	/// </summary>
	private int				m_Select = -1;
	private int				m_AbilityNum;

	public static MUIAbilitySelect Open( Camera cam, CardAbilityInfo newAbility, CardAbilityInfo cardAbility )
	{
		GameObject go = UnityEngine.Object.Instantiate( MCSceneAssets.Load( "Merge/AbilitySelect/MUIAbilitySelect" ) ) as GameObject;
		MUIAbilitySelect wnd = go.AddComponent<MUIAbilitySelect>();
		wnd.Init( newAbility, cardAbility );
		return wnd;
	}

	public static void Close()
	{
		// Destroys every window of this type that is found, so a caller that kept no reference can
		// still close it.
		MUIAbilitySelect[] wnds = UnityEngine.Object.FindObjectsOfType( typeof( MUIAbilitySelect ) ) as MUIAbilitySelect[];
		for( int i = 0; i < wnds.Length; ++i )
		{
			Destroy( wnds[i].gameObject );
		}
	}

	private void Init( CardAbilityInfo newAbility, CardAbilityInfo cardAbility )
	{
		InitInternalLabel( false );
		InitInternalButton( false );
		m_NewAbility = newAbility.GetAbility( 0 );
		// Slots at or past this count are empty. For example, with two abilities Select ignores
		// slot 2.
		m_AbilityNum = cardAbility.GetAbilityNum();
		Labels["Label_NewAbility"].text = m_NewAbility != null ? m_NewAbility.Name : string.Empty;
		for( int i = 0; i < 3; ++i )
		{
			AbilityInfo a = cardAbility.GetAbility( i );
			Labels["Label_Ability" + i].text = a != null ? a.Name : string.Empty;
		}
		// OK starts disabled, and only an accepted slot in Select enables it.
		Buttons["Button_Ok"].SetEnable( false );
	}

	private void Select( int idx )
	{
		if( idx >= m_AbilityNum )
		{
			return;
		}
		m_Select = idx;
		Buttons["Button_Ok"].SetEnable( true );
	}

	private void BtnAbility0_OnClick()	{ Select( 0 ); }
	private void BtnAbility1_OnClick()	{ Select( 1 ); }
	private void BtnAbility2_OnClick()	{ Select( 2 ); }

	private void BtnOk_OnClick()
	{
		if( m_Select < 0 || DidOk == null )
		{
			return;
		}
		DidOk( true, new ZMRAbilityIdx( m_Select, m_NewAbility != null ? m_NewAbility.Name : string.Empty ) );
	}

	private void BtnCancel_OnClick()
	{
		if( DidClose != null )
		{
			DidClose( false );
		}
		Destroy( gameObject );
	}
}
