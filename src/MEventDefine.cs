/*
 * Holds reward constants and turns reward kinds into localized message text. RewardRubbleKey
 * converts a rubble reward enum value into a numeric present type. Both it and RewardTreasureText
 * pass to getTresureTextViaPresentType, which casts that number to a server enum and picks a
 * message key plus an optional item name. The key gets an S suffix when the value exceeds 1, and
 * the result is then localized. Any type not matched yields an empty string.
 */
using System;
using UnityEngine;

public class MEventDefine {
	public	const int	REWARD_BOMB_GOLD					= 10;	//!< 爆弾を分岐で失敗したときに分岐に追加される所持ゴールド
	public	const int	REWARD_BOMB_COLOSSEUM				= 1;	//!< 爆弾を分岐で失敗したときに分岐に追加されるコロシアムチケット
	public	const int	REWARD_BOMB_HUNT					= 1;	//!< 爆弾を分岐で失敗したときに分岐に追加される小ハントチケット
	public	const int	NEVENT_RUBBLE_HP_MIN				= 0;	//!< 新規瓦礫HP最小値
	public	const int	NEVENT_RUBBLE_HP_MAX				= 100;	//!< 新規瓦礫HP最大値
	public	const int	NEVENT_RUBBLE_DMG_NUM				= 1;	//!< 新規瓦礫ダメージ量
	
	/// <summary>通常爆弾報酬</summary>
	public enum ENormalBombReward {
		eGold,								//!< 金
		eColosseum,							//!< コロシアム
		eHunt,								//!< 狩り
		/// <summary>
		/// eMax and eMin alias the last and first members, giving the inclusive range eGold to
		/// eHunt, three values.
		/// </summary>
		eMax	= eHunt,
		eMin	= eGold,
	}
	/// <summary>通常瓦礫報酬</summary>
	public enum ENormalRubbleReward {
		eColosseum,							//!< コロシアム
		eHunt,								//!< 狩り
		eGold5,								//!< 5
		eGold50,							//!< 50
		eGold100,							//!< 100
		/// <summary>
		/// Inclusive range from eColosseum to eGold100, five values.
		/// </summary>
		eMax	= eGold100,
		eMin	= eColosseum,
	}

	public static string		RewardRubbleKey( int type, int num, ulong templateId, bool isOver )
	{
		// Any type value outside the listed cases returns an empty string without calling the text
		// builder.
		switch( (MissionDefine.ERubbleReward)type ) {
		case MissionDefine.ERubbleReward.eCard:
			return	getTresureTextViaPresentType( 1, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eEquip:
			return	getTresureTextViaPresentType( 12, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eMedicine:
			return	getTresureTextViaPresentType( 2, num, (int)templateId, isOver );
		// Medicine and item share one code here; the callee tells them apart by templateId through
		// ItemInfo.IsMedicine.
		case MissionDefine.ERubbleReward.eItem:
			return	getTresureTextViaPresentType( 2, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eColosseumTicket:
			return	getTresureTextViaPresentType( 6, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eFreeHuntTicket:
			// ハントフィールド通常ハントチケットとして使用
			return	getTresureTextViaPresentType( 4, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eNormalHuntTicket:
			return	getTresureTextViaPresentType( 4, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eSpecialHuntTicket:
			return	getTresureTextViaPresentType( 5, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eGP:
			return	getTresureTextViaPresentType( 3, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eCoin:
			return	getTresureTextViaPresentType( 8, num, (int)templateId, isOver );
		case MissionDefine.ERubbleReward.eMedal:
			return	getTresureTextViaPresentType( 11, num, (int)templateId, isOver );
		default:
			// 何も無い
			return	string.Empty;
		}
	}
 
	/// <summary>報酬テキストID</summary>
	public static string		RewardTreasureText( BattleReward reward )
	{
		return	getTresureTextViaPresentType( reward.Type, reward.Value, reward.TemplateId, reward.IsOver );
	}

	static string		getTresureTextViaPresentType( int type,	int value, int templateId, bool isOver )
	{
		// The suffix depends only on value: 1 gives an empty suffix, while 3 turns ..._09 into
		// ..._09S; zero and negative values also stay singular.
		string		plural	= value > 1 ? "S" : string.Empty;

		string		text	= string.Empty;
		string		itemName= string.Empty;
		switch( (ZALDENEX.Net.ServerDefine)type ) {
		// Card and equip both use message 03, with no plural suffix and no item name.
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:// カード(※本来はPRESENT_ITEMTYPE_CARD)
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_03";
			break;
        case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP:// 装備(※本来はPRESENT_ITEMTYPE_EQUIP)
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_03";
			break;
        case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:		// 回復薬とゲームアイテム(※本来はPRESENT_ITEMTYPE_ITEM)
			// Medicine gives 04, an item list entry of type 8 gives 10, and anything else gives
			// 05; the item name is looked up in all three cases.
			if ( ItemInfo.IsMedicine( templateId ) ) {
				text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_04" + plural;	// 回復薬
			} else {
				ZALDENEX.Net.Tm_item_list	tmItem = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList(templateId);
				if( tmItem.type == 8 ) {	// 課金石
					text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_10" + plural;
				} else {
					text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_05" + plural;	// ゲームIcon
				}
			}
			itemName = LocalizeName.ItemName( templateId );
			break;
        case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:		// GP
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_09" + plural;
			itemName= LocalizeName.Money();
			break;
        case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:		// ハントチケット(チケット：強力ハントカード　チケット名)
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_07" + plural;
			itemName= LocalizeName.HuntTicketN();
			break;
        case ZALDENEX.Net.ServerDefine.NODLG_BOOT:		// ハントチケット(SP)
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_08" + plural;
			itemName= LocalizeName.HuntTicketSP();
			break;
        case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT:		// コロシアムチケット
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_06" + plural;
			itemName= LocalizeName.ColosseumTicket();
			break;
        case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:		// プレイヤー経験値。
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_11" + plural;
			itemName= LocalizeName.Coin();
			break;
        case ZALDENEX.Net.ServerDefine.MAX_CARD_ATTR:		//プレイヤーメダル
			text = "MISSION_EVENTTYPE_DEBRIS_MESSAGE_12" + plural;
			itemName = LocalizeName.Medal();
			break;
        case   ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:
        default:
			return string.Empty;
		}

		// With isOver set, the key is replaced by the Max message, which is formatted with
		// itemName when one was set; card and equip leave itemName empty and so get the Max text
		// without an argument.
		if ( isOver ) {	// 上限あり
			text	= "MISSION_EVENTTYPE_DEBRIS_MESSAGE_Max";
			if ( itemName.Length > 0 ) {
				return		Localization.Localize( text, itemName );
			}
		}
		// When isOver is false, itemName is not passed to Localize even if one was set.
		return		Localization.Localize( text );
	}
}
