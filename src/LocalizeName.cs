/*
 * Every lookup goes to the shared parameter manager or Localization at call time and nothing is
 * cached here, so names reflect whatever tables are loaded when called.
 */
using System;
using ZALDENEX.Net;

/// <summary>
/// 表示名を返すヘルパー。テンプレートを持つものはマスターの名前テーブルから、
/// 固定のものは Localization のキーから引く。見つからなければ空文字。
/// </summary>
public static class LocalizeName
{
	/// <summary>
	/// 数が1なら単数形、それ以外は複数形のキーを選ぶ。isLocalize が true なら num を埋め込んだ文字列、false ならキーを返す。
	/// </summary>
	public static string Quantity( int num, string singularKey, string pluralKey, bool isLocalize = true )
	{
		string key = ( num == 1 ) ? singularKey : pluralKey;
		if( !isLocalize )
		{
			return key;
		}
		return Localization.Localize( key, num );
	}

	public static string CardName( int templateId )
	{
		Tm_card_name table = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_card_name>();
		// A missing card name table is handled the same way as a missing row.
		if( table == null )
		{
			return string.Empty;
		}
		// Linear search over every row; if a template ID appears twice, the first row wins.
		Tm_card_name_list row = Array.Find( table.items, i => i.card_template_id == templateId );
		return row != null ? row.name : string.Empty;
	}

	public static string ItemName( int templateId )
	{
		Tm_item_name_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemNameList( templateId );
		return row != null ? row.name : string.Empty;
	}

	/// <summary>アイテムの説明文</summary>
	public static string ItemInfo( int templateId )
	{
		Tm_item_name_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemNameList( templateId );
		return row != null ? row.description : string.Empty;
	}

	/// <summary>装備名(アイテム名テーブルにテンプレートIDで載っている)</summary>
	public static string EquipName( int templateId )
	{
		// Same table and lookup as ItemName, so an equipment ID missing from it also gives an
		// empty string.
		return ItemName( templateId );
	}

	public static string AvatarIconName( int templateId )
	{
		// Goes through AvatarInfo rather than the parameter manager, so it follows whatever
		// AvatarInfo.GetInfoByID returns for the ID.
		AvatarInfo info = AvatarInfo.GetInfoByID( templateId );
		return info != null ? info.Name : string.Empty;
	}

	public static string HuntFieldName( int huntTemplateId )
	{
		Tm_hunt_name_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntNameList( huntTemplateId );
		return row != null ? row.name : string.Empty;
	}

	public static string CampaignQuestTitle( int campaignQuestId )
	{
		Tm_campaign_quest_text_list row = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestTextList( campaignQuestId, false );
		return row != null ? row.title : string.Empty;
	}

	/// <summary>
	/// クエストアイコンのアトラス名(ハント/ミッション別、カテゴリ別)
	/// </summary>
	public static string QuestIcon( bool isHunt, QuestDefine.EQuestCategory category )
	{
		// The category's enum name is lowercased and appended, so atlas names must match the enum
		// names in lower case. For example, isHunt false with a member named Abc gives
		// questicon_mission_abc.
		return ( isHunt ? "questicon_hunt_" : "questicon_mission_" ) + category.ToString().ToLower();
	}

	/// <summary>
	/// These fixed currency and ticket names come only from Localization keys, not from the item
	/// master, so a template ID has no effect on them.
	/// </summary>
	public static string Money()			{ return Localization.Localize( "ITEM_NAME_GEM" ); }
	public static string Coin()				{ return Localization.Localize( "ITEM_NAME_COIN" ); }
	public static string Medal()			{ return Localization.Localize( "ITEM_NAME_MEDAL" ); }
	public static string HuntTicketN()		{ return Localization.Localize( "ITEM_NAME_HUNT_TICKET_N" ); }
	public static string HuntTicketSP()		{ return Localization.Localize( "ITEM_NAME_HUNT_TICKET_SP" ); }
	public static string ColosseumTicket()	{ return Localization.Localize( "ITEM_NAME_COLISEUM_TICKET" ); }
	public static string LimitBreakHP()		{ return Localization.Localize( "ITEM_NAME_LIMIT_BREAK_HP" ); }
	public static string CardBinder()		{ return Localization.Localize( "ITEM_NAME_CARD_BINDER" ); }
}
