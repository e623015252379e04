/*
 * Builds the one-card equipment screen from a prefab and gives the embedded list a selection
 * callback. It reports the icon atlas of the card's current equipment through didLoad. A decided
 * pick sends an equip request for the card. On success, the list is refreshed and the icon is
 * loaded again from the card as re-read after the reply, so didLoad can fire once at open and
 * again after each change.
 */
using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// カード1枚の装備一覧画面。一覧(UIEquipListController)で決定した強化アイテムをカードに装備する
/// (装備中のものを決定すると外す)。装備のアイコンのアトラスを読んだら didLoad へ渡す。
/// </summary>
public class UIEquipmentController : MonoBehaviour
{
	/// <summary>
	/// Only the card's id is kept; the card is fetched again by id when needed, so it reflects the
	/// data after each reply.
	/// </summary>
	private int				m_CardUid;
	private Action<UIAtlas>	m_DidLoad;
	private UIEquipListController m_List;

	public static UIEquipmentController Open( CardInfo basedCard, Action<UIAtlas> didLoad )
	{
		GameObject go = UnityEngine.Object.Instantiate( MCSceneAssets.Load( "Equip/UIEquipment" ) ) as GameObject;
		UIEquipmentController cont = go.AddComponent<UIEquipmentController>();
		cont.Init( basedCard, didLoad );
		return cont;
	}

	private void Init( CardInfo basedCard, Action<UIAtlas> didLoad )
	{
		m_CardUid = basedCard.UniqueCardID;
		m_DidLoad = didLoad;
		m_List = GetComponentInChildren<UIEquipListController>();
		m_List.Init( m_CardUid, OnSelect );
		LoadIcon( basedCard );
	}

	private void OnSelect( EquipInfo[] selects, EquipInfo focus, bool isDecision )
	{
		if( !isDecision || focus == null )
		{
			return;
		}
		CardInfo card = GameMng.Inst.PlayerInfo.Card.GetCardByID( m_CardUid );
		ReqApiCardEquip req = (ReqApiCardEquip)NetCommand.REQ_API_CARD_EQUIP.ToRequest();
		req.unique_card_id = m_CardUid;
		// Picking the index already equipped sends -1 and any other pick sends its index; e.g.
		// equipped 3 with focus 3 sends -1, and focus 5 sends 5.
		req.equip_index = ( card.IsEquipped && card.EquippedIndex == focus.EquipIndex ) ? -1 : focus.EquipIndex;
		ZALDENEXNetAPI.Send( req, ( bool success ) =>
		{
			// The this == null check uses Unity's overloaded null, so a screen destroyed while the
			// request was pending is left alone.
			if( !success || this == null )
			{
				return;
			}
			m_List.UpdateEquipInfo( true );
			LoadIcon( GameMng.Inst.PlayerInfo.Card.GetCardByID( m_CardUid ) );
		} );
	}

	// 装備中のアイテムのアイコンのアトラスを読む
	private void LoadIcon( CardInfo card )
	{
		if( card == null || !card.IsEquipped )
		{
			return;
		}
		EquipInfo equip = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( card.EquippedIndex );
		if( equip == null )
		{
			return;
		}
		string name = ItemIconAtlas.GetSpriteName( ServerDefine.PRESENT_TYPE_EQUIP, equip.EquipTemplateID );
		ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas( name, BaseAtlas.ELoadType.eEquipIcon, ( UIAtlas atlas ) =>
		{
			if( m_DidLoad != null && atlas != null )
			{
				m_DidLoad( atlas );
			}
		} );
	}
}
