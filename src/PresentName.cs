/// <summary>
/// Turns a present's numeric type into a localized name or quantity text by casting it to
/// ServerDefine and matching the case values. GetName passes templateId on for types whose name
/// depends on a template, and GetQuantity chooses a localization key per type and formats the count
/// into it. Equipment is matched in the default branch by comparing with PRESENT_TYPE_EQUIP, and a
/// type matching nothing yields an empty name or the bare number.
/// </summary>
public class PresentName
{
	public static string GetName(int presentType, int templateId)
	{
		switch ((ZALDENEX.Net.ServerDefine)presentType)
		{
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			// カード
			return LocalizeName.CardName(templateId);
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
			// アイテム
			return LocalizeName.ItemName(templateId);
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
			// Gem
			return LocalizeName.Money();
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
			// ハントチケットN
			return LocalizeName.HuntTicketN();
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:
			// ハントチケットSP
			return LocalizeName.HuntTicketSP();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:
			// コロシアムチケット
			return LocalizeName.ColosseumTicket();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:
			// アバターデータ
			return LocalizeName.AvatarIconName(templateId);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
			// コイン
			return LocalizeName.Coin();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:
			// リミットブレイク
			return LocalizeName.LimitBreakHP();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:
			// カードバインダー
			return LocalizeName.CardBinder();
		case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:
			// メダル
			return LocalizeName.Medal();
		default:
			// 装備
			if (presentType == (int)ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP)
			{
				return LocalizeName.EquipName(templateId);
			}
			break;
		}
		// Reached only for a type that matched no case and is not equipment.
		return string.Empty;
	}

	/// <summary>
	/// templateID is read only for the item case; the default of -1 skips the template lookup.
	/// </summary>
	public static string GetQuantity(int presentType, int val, int templateID = -1)
	{
		switch ((ZALDENEX.Net.ServerDefine)presentType)
		{
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			// カード
			return Localization.Localize("ACCESS_FRIEND_002", val);
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
			// アイテム
			if (templateID != -1)
			{
				ZALDENEX.Net.Tm_item_list tmItemList = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(templateID);
				if (tmItemList.type == 8) // フレンド
				{
					return Localization.Localize("ACCESS_FRIEND_002", val);
				}
			}
			return Localization.Localize("ACCESS_FRIEND_001", val);
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
			// Gem
			return Localization.Localize("ACCESS_FRIEND_004", val);
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
			// ハントチケットN
			return Localization.Localize("ACCESS_FRIEND_002", val);
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT:
			// ハントチケットSP
			return Localization.Localize("ACCESS_FRIEND_002", val);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:
			// コロシアムチケット
			return Localization.Localize("ACCESS_FRIEND_002", val);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:
			// アバターデータ
			return Localization.Localize("ACCESS_FRIEND_001", 1);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
			// コイン
			return Localization.Localize("ACCESS_FRIEND_002", val);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET:
			// リミットブレイク
			return Localization.Localize("ACCESS_FRIEND_001", val);
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT:
			// カードバインダー
			return Localization.Localize("ACCESS_FRIEND_001", val);
		case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:
			// メダル
			return Localization.Localize("ACCESS_FRIEND_002", val);
		default:
			// 装備
			if (presentType == (int)ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP)
			{
				return Localization.Localize("ACCESS_FRIEND_001", val);
			}
			break;
		}
		// Unknown types show just the number, e.g. val 5 gives "5".
		return val.ToString();
	}
}
