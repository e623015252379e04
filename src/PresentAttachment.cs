/*
 * Fills one attachment row from the given info. Cards show their icon and name with an empty
 * count, and cocktails show their icon, name and count. The delete button's visibility is set for
 * each row, and its handler raises DidDelete for whoever has subscribed.
 */
using UnityEngine;
using System;

/// <summary>
/// 添付物一覧の1行。アイコン・名前・個数(カクテルだけ)と、削除ボタン。
/// </summary>
public class PresentAttachment : MonoBehaviour
{
	public event Action DidDelete;

	public AttachmentInfo Info { get; private set; }

	public void Init( AttachmentInfo info, ItemIconAtlas atlas, bool isDeleteBtn )
	{
		Info = info;
		// The child objects icon, Name, Num and Btn_Delete must exist under this row, or these
		// lookups throw.
		UISprite icon = transform.FindChild( "icon" ).GetComponent<UISprite>();
		UILabel name = transform.FindChild( "Name" ).GetComponent<UILabel>();
		UILabel num = transform.FindChild( "Num" ).GetComponent<UILabel>();
		if( info.isCard )
		{
			atlas.SetSprite( null, icon, 1, info.TemplateId, CardResourceDefine.ESpriteType.eIcon );
			name.text = info.Card.BaseCard.Name;
			num.text = string.Empty;
		}
		else
		{
			// 能力カクテルは属性ごとのアイコン(属性なしは 08)
			if( info.Cocktail.Status == CocktailDefine.EStatus.eAbility )
			{
				// Example: attribute Non gives item_skillcocktail_08, and an attribute with the
				// value 3 gives item_skillcocktail_03.
				int attr = ( info.Cocktail.Attribute == GameDefine.EAttr.Non ) ? 8 : (int)info.Cocktail.Attribute;
				atlas.SetSprite( icon, "item_skillcocktail_" + attr.ToString( "00" ) );
			}
			else
			{
				atlas.SetSprite( icon, null, 2, info.TemplateId, CardResourceDefine.ESpriteType.eIcon );
			}
			name.text = info.Cocktail.Name;
			num.text = info.Num.ToString();
		}
		transform.FindChild( "Btn_Delete" ).gameObject.SetActive( isDeleteBtn );
	}

	void BtnDelete()
	{
		if( DidDelete != null )
		{
			DidDelete();
		}
	}
}
