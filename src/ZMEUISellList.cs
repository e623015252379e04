/*
 * Fills one sell-list row from a card: name, sell money, localized attribute name, face icon and
 * equipped mark. The attribute number is padded to two digits, so attribute 3 uses the key
 * "CARD_PARAM_ATTR_03".
 */
using UnityEngine;

/// <summary>
/// リストのアイテム
/// </summary>
public class ZMEUISellList : MCView
{
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init( MergeCardInfo card, ItemIconAtlas atlas )
	{
		// Both links must be made before the named lookups below.
		this.InitInternalSprite();
		this.InitInternalLabel( false );

		// カード名
		this.Labels[ "label_name" ].text = card.Name;

		// カード売却ポイント
		this.Labels[ "label_num" ].text = card.SellRankMoney.ToString();

		// 属性
		this.Labels[ "label_type" ].text = Localization.Localize( "CARD_PARAM_ATTR_" + ( (int)card.Attr ).ToString( "00" ) );
		
		// 顔アイコン
		atlas.SetSprite( null, this.Sprites[ "icon" ], 1, card.Card.BaseCard.TemplateID, CardResourceDefine.ESpriteType.eIcon );

		// 装備中かどうか
		this.Sprites["Mark_Equip"].enabled = card.Card.IsEquipped;
	}
}
