/*
 * Shows the large icon, name and amount of one bonus present. Each Init overload copies the type,
 * template and amount from a regular or campaign bonus entry into fields. SetItemWindow later
 * renders those fields and picks the card or item panel and the frame mask by type. The regular
 * overload hides the window immediately, while the campaign overload leaves visibility to the
 * caller.
 */
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// ログインボーナスイベントのアイテム表示
/// </summary>
public class TUILoginItemWindow : MCView
{
	[SerializeField]
	private GameObject	_CardPanel;
	[SerializeField]
	private GameObject	_ItemPanel;
	
	/// <summary>
	/// All three fields at zero means no data has been set, and SetItemWindow then does nothing.
	/// </summary>
	private int m_TemplateId = 0; 
	private int m_Value = 0;	  
	private int m_Type = 0;		  

	// 初期化
	public void Init( Tm_loginbonus_bonus_list item )
	{
		// A null entry leaves the fields at zero, so SetItemWindow will skip rendering.
		if( item == null ){
			return;
		}
		InitInternalLabel( false );
		InitInternalSprite();
		// 表示アイテムのセットアップ
		SetInitData( item.template_id_0, item.value_0, item.type_0 );
		
		// もし魔法カードならTemplateIDの数状態で個数変更
		// キャラカードなら個数は1固定
		// キャラリミットブレイクキットなら個数は1固定
		if( item.type_0 == (int)ServerDefine.PRESENT_TYPE_CARD || item.type_0 == (int)ServerDefine.PRESENT_TYPE_EQUIP) {
			// For cards and equipment the amount counts how many of slots 0 to 2 hold the slot-0
			// template, so 10, 10, 10 gives 3. For these types value_0 is replaced.
			m_Value = 1;
			if( item.template_id_1 == m_TemplateId ){
				m_Value++;
			}
			if( item.template_id_2 == m_TemplateId ){
				m_Value++;
			}
		}
		
		SetActive(false);
	}

		// 初期化
	public void Init( Tm_logincampaign_bonus_list item )
	{
		if( item == null ){
			return;
		}
		InitInternalLabel( false );
		InitInternalSprite();
		// 表示アイテムのセットアップ
		SetInitData( item.template_id_0, item.value_0, item.type_0 );
		
		// もし魔法カードならTemplateIDの数状態で個数変更
		// キャラカードなら個数は1固定
		// キャラリミットブレイクキットなら個数は1固定
		if( item.type_0 == (int)ServerDefine.PRESENT_TYPE_CARD || item.type_0 == (int)ServerDefine.PRESENT_TYPE_EQUIP) {
			// Uses the same counting rule as the regular overload: the slot-0 template counts
			// once, and each later slot that repeats it adds one.
			m_Value = 1;
			if( item.template_id_1 == m_TemplateId ){
				m_Value++;
			}
			if( item.template_id_2 == m_TemplateId ){
				m_Value++;
			}
		}
		
	}

	//アイテムの種類によって、アイコン、カード画像を差し替える
	public void SetItemWindow(ItemIconAtlas m_ItemIconAtlas)
	{
		
		// Returns early when no entry was ever copied in.
		if( m_TemplateId == 0 && m_Value == 0 && m_Type == 0 ){
			return;
		}
		
		Labels["Label_Item_name"].text = PresentName.GetName( m_Type, m_TemplateId );
		Labels["Label_Item_num"].text = PresentName.GetQuantity( m_Type, m_Value, -1 );
		                              
		m_ItemIconAtlas.SetSprite( Sprites[ "Item" ], Sprites[ "Card" ], m_Type, m_TemplateId, CardResourceDefine.ESpriteType.eCard  );
		
		// Cards keep only the card panel. Equipment and every other type keep only the item panel,
		// with the large gear mask or the plain large mask.
		switch( (ServerDefine)m_Type){ 
		case ServerDefine.PRESENT_TYPE_CARD:
			_ItemPanel.SetActive( false );
			break;
			
		case ServerDefine.PRESENT_TYPE_EQUIP:
			_CardPanel.SetActive( false );
			Sprites["Mask"].spriteName = "icon_mask_l_Gear";
			break;
		default:
			_CardPanel.SetActive( false );
			Sprites["Mask"].spriteName = "icon_mask_l";
			break;
		}
		// Shown only after the labels, sprites and panels are set.
		SetActive( true );
	}

	public void SetActive( bool active ){
		gameObject.SetActive( active );
	}


	// 初期化情報のアップデート
	void SetInitData( int templeteID, int value, int type ){
		
		m_TemplateId = templeteID;
		m_Value = value;
		m_Type = type;
	}

}
