/*
 * Wraps a template ID, a server item index and a count, and looks up the item master row once at
 * construction. isValid and Type read that stored row. The extra constructors adapt a server item,
 * a hunt ticket requirement and a coin shop row; the ticket and shop versions use index 0.
 */
using ZALDENEX.Net;

/// <summary>
/// アイテム1種の所持情報(テンプレートID・サーバーのアイテムIndex・個数)
/// </summary>
public class ItemInfo
{
	public ItemInfo( int templateId, int itemIndex, int count )
	{
		TemplateID = templateId;
		ItemIndex = itemIndex;
		Item_Count = count;
		m_Tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( templateId );
	}

	public ItemInfo( RocItem rocItem ) : this( rocItem.ItemId, rocItem.ItemIndex, rocItem.ItemCount )
	{
	}

	/// <summary>ハントの入場チケット(所持情報ではなく必要数)</summary>
	public ItemInfo( Tm_hunt_ticket_list ticket ) : this( ticket.ticket_template_id, 0, ticket.count )
	{
	}

	/// <summary>
	/// コインショップ1行の idx 番目の内容。アイテム(gain_type 2)の1つ目の枠だけが有効。
	/// </summary>
	public ItemInfo( Tm_coin_shop_list_list shop, ShopItemInfo.EIdx idx )
		: this( shop.gain_template_id, 0, ( shop.gain_type == 2 && idx == ShopItemInfo.EIdx.Item0 ) ? shop.gain_value : 0 )
	{
		// A shop slot that gives nothing drops the master row, so isValid is false even when the
		// template exists. For example, any slot other than Item0, or a row whose gain_type is not
		// 2, gets count 0.
		if( Item_Count <= 0 )
		{
			m_Tm = null;
		}
	}

	private Tm_item_list m_Tm;

	public int TemplateID { get; private set; }
	public int ItemIndex { get; private set; }
	public int Item_Count { get; set; }

	/// <summary>アイテムマスターに載っているアイテムか</summary>
	public bool isValid { get { return m_Tm != null; } }

	/// <summary>アイテムマスターの type(無効なら -1)</summary>
	public int Type { get { return m_Tm != null ? m_Tm.type : -1; } }

	public string Name { get { return LocalizeName.ItemName( TemplateID ); } }

	/// <summary>
	/// 回復薬(アイテム種別 0)か
	/// </summary>
	public static bool IsMedicine( int templateId )
	{
		Tm_item_list tm = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( templateId );
		// A template missing from the master is reported as not medicine instead of failing.
		return tm != null && tm.type == (int)ServerDefine.PLAYER_INVALID_ID;
	}
}
