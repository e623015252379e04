/*
 * Turns the object arrays handed to IMsgPack.Parse into typed rows of many game tables. Each table
 * pairs a wrapper class, whose items array is filled by giving its whole obj array to
 * MsgPackHelper.ParseArrayList, with a row class whose Parse reads fixed positions of a single row
 * array. Column order in obj is the contract: every field reads one hard-coded index, so adding or
 * moving a column moves every later field. Integers go through Convert.ToInt32, time columns
 * through Convert.ToUInt64, and strings are UTF-8 decoded from byte arrays. Parse keeps no state
 * outside the fields it overwrites.
 */
using System;

namespace ZALDENEX
{
namespace Net
{

///////////////////////////////////////////////////////////////
//
// Tm_card_list
//
public class Tm_card_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Each field of this row comes from one fixed element of obj, in declaration order, so the
	/// k-th field reads obj[k-1]. For example, card_template_id is the first field and reads
	/// obj[0], and rarity_plus is the fortieth field and reads obj[39].
	/// </summary>
	public int card_template_id;
	public int rarity;
	public int special;
	public int attribute;
	public int silhouette;
	public int silhouette_extend_id;
	public int silhouette_collection_id;
	/// <summary>
	/// Stats come in min/max pairs at consecutive indices: hp at obj[7] and obj[8], mp at 9 and 10,
	/// atk at 11 and 12, def at 13 and 14, spd at 15 and 16, and int at 17 and 18. Parse does not
	/// compare a min with its max.
	/// </summary>
	public int hp_min;
	public int hp_max;
	public int mp_min;
	public int mp_max;
	public int atk_min;
	public int atk_max;
	public int def_min;
	public int def_max;
	public int spd_min;
	public int spd_max;
	public int int_min;
	public int int_max;
	/// <summary>
	/// ability reads obj[19], and ability_0 to ability_4 follow at obj[20] to obj[24], so ability_n
	/// is obj[n + 20].
	/// </summary>
	public int ability;
	public int ability_0;
	public int ability_1;
	public int ability_2;
	public int ability_3;
	public int ability_4;
	public int add_exp;
	public int hunt_template_id;
	public int collection_page;
	public int collection_index;
	/// <summary>
	/// These enable and disable columns are kept as ints exactly as they arrive. Parse does not
	/// narrow them to 0 or 1 or turn them into bool.
	/// </summary>
	public int enable_hunt_present;
	public int disable_sell;
	public int disable_trade;
	public int disable_reincarnate_base;
	public int disable_reincarnate_sacrifice;
	public int disable_fusion_base;
	public int disable_fusion_sacrifice;
	public int atk_effect;
	public int encount_area;
	/// <summary>
	/// flavor_text is the only string column in this row and the only one read as a byte array
	/// rather than converted.
	/// </summary>
	public string flavor_text;
	public int rarity_plus;
	
	/// <summary>
	/// Parse needs obj to hold at least 40 elements and ignores any beyond obj[39]. A shorter array
	/// throws IndexOutOfRangeException at the first missing index. By then every field before that
	/// index has already been overwritten, so a failed call leaves the row partly updated.
	/// </summary>
	public void Parse(object[] obj)
	{
		// Convert.ToInt32 takes any IConvertible element. A null element gives 0, a numeric string
		// is parsed, and a floating value is rounded to the nearest integer with halves going to
		// even, so 2.5 becomes 2 and 3.5 becomes 4. A value outside the int range throws
		// OverflowException.
		card_template_id = Convert.ToInt32( obj[0] );
		rarity = Convert.ToInt32( obj[1] );
		special = Convert.ToInt32( obj[2] );
		attribute = Convert.ToInt32( obj[3] );
		silhouette = Convert.ToInt32( obj[4] );
		silhouette_extend_id = Convert.ToInt32( obj[5] );
		silhouette_collection_id = Convert.ToInt32( obj[6] );
		hp_min = Convert.ToInt32( obj[7] );
		hp_max = Convert.ToInt32( obj[8] );
		mp_min = Convert.ToInt32( obj[9] );
		mp_max = Convert.ToInt32( obj[10] );
		atk_min = Convert.ToInt32( obj[11] );
		atk_max = Convert.ToInt32( obj[12] );
		def_min = Convert.ToInt32( obj[13] );
		def_max = Convert.ToInt32( obj[14] );
		spd_min = Convert.ToInt32( obj[15] );
		spd_max = Convert.ToInt32( obj[16] );
		int_min = Convert.ToInt32( obj[17] );
		int_max = Convert.ToInt32( obj[18] );
		ability = Convert.ToInt32( obj[19] );
		ability_0 = Convert.ToInt32( obj[20] );
		ability_1 = Convert.ToInt32( obj[21] );
		ability_2 = Convert.ToInt32( obj[22] );
		ability_3 = Convert.ToInt32( obj[23] );
		ability_4 = Convert.ToInt32( obj[24] );
		add_exp = Convert.ToInt32( obj[25] );
		hunt_template_id = Convert.ToInt32( obj[26] );
		collection_page = Convert.ToInt32( obj[27] );
		collection_index = Convert.ToInt32( obj[28] );
		enable_hunt_present = Convert.ToInt32( obj[29] );
		disable_sell = Convert.ToInt32( obj[30] );
		disable_trade = Convert.ToInt32( obj[31] );
		disable_reincarnate_base = Convert.ToInt32( obj[32] );
		disable_reincarnate_sacrifice = Convert.ToInt32( obj[33] );
		disable_fusion_base = Convert.ToInt32( obj[34] );
		disable_fusion_sacrifice = Convert.ToInt32( obj[35] );
		atk_effect = Convert.ToInt32( obj[36] );
		encount_area = Convert.ToInt32( obj[37] );
		// The as cast yields null for any element that is not a byte[], including a string.
		// Encoding.UTF8.GetString then throws ArgumentNullException. Byte sequences that are not
		// valid UTF-8 do not throw; they decode to the replacement character U+FFFD.
		flavor_text = System.Text.Encoding.UTF8.GetString(obj[38] as byte[]);
		// rarity_plus is read after the string column. If decoding obj[38] throws, this field
		// keeps whatever value it held before the call.
		rarity_plus = Convert.ToInt32( obj[39] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_attribute
//
public class Tm_card_attribute : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Holds the table's rows. Parse assigns a new array on each call, so a reference taken before
	/// a later Parse still points at the old rows.
	/// </summary>
	public Tm_card_attribute_list[] items;
	
	public void Parse(object[] obj)
	{
		// Here obj is the whole table, not one row: it goes to MsgPackHelper.ParseArrayList typed
		// on the row class. Every wrapper class below works the same way with its own row type.
		items = MsgPackHelper.ParseArrayList<Tm_card_attribute_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_attribute_list
//
public class Tm_card_attribute_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// attribute is column 0, and chem_0 to chem_10 follow at obj[1] to obj[11], so chem_n reads
	/// obj[n + 1]. For example, chem_10 comes from obj[11].
	/// </summary>
	public int attribute;
	public int chem_0;
	public int chem_1;
	public int chem_2;
	public int chem_3;
	public int chem_4;
	public int chem_5;
	public int chem_6;
	public int chem_7;
	public int chem_8;
	public int chem_9;
	public int chem_10;
	
	/// <summary>
	/// Needs at least 12 elements. An element that is null gives 0 for its field rather than
	/// failing.
	/// </summary>
	public void Parse(object[] obj)
	{
		attribute = Convert.ToInt32( obj[0] );
		chem_0 = Convert.ToInt32( obj[1] );
		chem_1 = Convert.ToInt32( obj[2] );
		chem_2 = Convert.ToInt32( obj[3] );
		chem_3 = Convert.ToInt32( obj[4] );
		chem_4 = Convert.ToInt32( obj[5] );
		chem_5 = Convert.ToInt32( obj[6] );
		chem_6 = Convert.ToInt32( obj[7] );
		chem_7 = Convert.ToInt32( obj[8] );
		chem_8 = Convert.ToInt32( obj[9] );
		chem_9 = Convert.ToInt32( obj[10] );
		chem_10 = Convert.ToInt32( obj[11] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_gemmax
//
public class Tm_card_gemmax : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of the table whose columns are laid out in Tm_card_gemmax_list.
	/// </summary>
	public Tm_card_gemmax_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_card_gemmax_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_gemmax_list
//
public class Tm_card_gemmax_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// personality is column 0, then six values follow at obj[1] to obj[6] in the order hp, mp,
	/// atk, def, spd, int. This is the same stat order as the min/max pairs of Tm_card_list.
	/// </summary>
	public int personality;
	public int rate_hp;
	public int rate_mp;
	public int rate_atk;
	public int rate_def;
	public int rate_spd;
	public int rate_int;
	
	public void Parse(object[] obj)
	{
		personality = Convert.ToInt32( obj[0] );
		rate_hp = Convert.ToInt32( obj[1] );
		rate_mp = Convert.ToInt32( obj[2] );
		rate_atk = Convert.ToInt32( obj[3] );
		rate_def = Convert.ToInt32( obj[4] );
		rate_spd = Convert.ToInt32( obj[5] );
		rate_int = Convert.ToInt32( obj[6] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_levelup
//
public class Tm_card_levelup : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows whose three columns are level, exp and total_exp.
	/// </summary>
	public Tm_card_levelup_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_card_levelup_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_levelup_list
//
public class Tm_card_levelup_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Each row is read independently. Parse does not check that total_exp agrees with the exp
	/// values of earlier rows, nor that level values are unique or sorted.
	/// </summary>
	public int level;
	public int exp;
	public int total_exp;
	
	public void Parse(object[] obj)
	{
		level = Convert.ToInt32( obj[0] );
		exp = Convert.ToInt32( obj[1] );
		total_exp = Convert.ToInt32( obj[2] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_name
//
public class Tm_card_name : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows that pair a card_template_id with a UTF-8 name.
	/// </summary>
	public Tm_card_name_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_card_name_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_name_list
//
public class Tm_card_name_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// card_template_id is column 0, the same position it has in Tm_card_list. The code itself does
	/// not link the two tables.
	/// </summary>
	public int card_template_id;
	public string name;
	
	public void Parse(object[] obj)
	{
		card_template_id = Convert.ToInt32( obj[0] );
		// Behaves like flavor_text: an element that is not a byte[] makes GetString throw
		// ArgumentNullException, after card_template_id has already been set.
		name = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_personality
//
public class Tm_card_personality : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows whose column layout matches the gemmax table but with ratio_ fields.
	/// </summary>
	public Tm_card_personality_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_card_personality_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_personality_list
//
public class Tm_card_personality_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Same positions as Tm_card_gemmax_list: personality at obj[0], then hp, mp, atk, def, spd and
	/// int at obj[1] to obj[6].
	/// </summary>
	public int personality;
	public int ratio_hp;
	public int ratio_mp;
	public int ratio_atk;
	public int ratio_def;
	public int ratio_spd;
	public int ratio_int;
	
	public void Parse(object[] obj)
	{
		personality = Convert.ToInt32( obj[0] );
		ratio_hp = Convert.ToInt32( obj[1] );
		ratio_mp = Convert.ToInt32( obj[2] );
		ratio_atk = Convert.ToInt32( obj[3] );
		ratio_def = Convert.ToInt32( obj[4] );
		ratio_spd = Convert.ToInt32( obj[5] );
		ratio_int = Convert.ToInt32( obj[6] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_rarity
//
public class Tm_card_rarity : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of twelve integer columns keyed by rarity at obj[0].
	/// </summary>
	public Tm_card_rarity_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_card_rarity_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_card_rarity_list
//
public class Tm_card_rarity_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// level_ability_0 to level_ability_4 sit at obj[3] to obj[7], so level_ability_n reads obj[n +
	/// 3]. The three fusionexp columns follow at obj[8] to obj[10], and sell_value is last at
	/// obj[11].
	/// </summary>
	public int rarity;
	public int level_max_before;
	public int level_max_after;
	public int level_ability_0;
	public int level_ability_1;
	public int level_ability_2;
	public int level_ability_3;
	public int level_ability_4;
	/// <summary>
	/// fusionexp_someattr and fusionexp_sameattr are separate columns at obj[8] and obj[9] despite
	/// their near-identical names. Swapping the two assignments would swap the values with no
	/// error.
	/// </summary>
	public int fusionexp_someattr;
	public int fusionexp_sameattr;
	public int fusionexp_samecard;
	public int sell_value;
	
	public void Parse(object[] obj)
	{
		rarity = Convert.ToInt32( obj[0] );
		level_max_before = Convert.ToInt32( obj[1] );
		level_max_after = Convert.ToInt32( obj[2] );
		level_ability_0 = Convert.ToInt32( obj[3] );
		level_ability_1 = Convert.ToInt32( obj[4] );
		level_ability_2 = Convert.ToInt32( obj[5] );
		level_ability_3 = Convert.ToInt32( obj[6] );
		level_ability_4 = Convert.ToInt32( obj[7] );
		fusionexp_someattr = Convert.ToInt32( obj[8] );
		fusionexp_sameattr = Convert.ToInt32( obj[9] );
		fusionexp_samecard = Convert.ToInt32( obj[10] );
		sell_value = Convert.ToInt32( obj[11] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_carrier
//
public class Tm_carrier : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows with a single integer column.
	/// </summary>
	public Tm_carrier_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_carrier_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_carrier_list
//
public class Tm_carrier_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Needs only obj[0]. Like every row class here, it ignores any elements past the last index it
	/// reads.
	/// </summary>
	public int carrier_template_id;
	
	public void Parse(object[] obj)
	{
		carrier_template_id = Convert.ToInt32( obj[0] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_carrier_supply
//
public class Tm_carrier_supply : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of seven integer columns keyed by carrier_template_id and lot_index.
	/// </summary>
	public Tm_carrier_supply_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_carrier_supply_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_carrier_supply_list
//
public class Tm_carrier_supply_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The first three columns, at obj[0] to obj[2], are carrier_template_id, lot_index and
	/// effect_id. type is at obj[3], and value0 to value2 are at obj[4] to obj[6], so valueN reads
	/// obj[N + 4].
	/// </summary>
	public int carrier_template_id;
	public int lot_index;
	public int effect_id;
	public int type;
	public int value0;
	public int value1;
	public int value2;
	
	public void Parse(object[] obj)
	{
		carrier_template_id = Convert.ToInt32( obj[0] );
		lot_index = Convert.ToInt32( obj[1] );
		effect_id = Convert.ToInt32( obj[2] );
		type = Convert.ToInt32( obj[3] );
		value0 = Convert.ToInt32( obj[4] );
		value1 = Convert.ToInt32( obj[5] );
		value2 = Convert.ToInt32( obj[6] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_casino
//
public class Tm_casino : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows with a single integer column.
	/// </summary>
	public Tm_casino_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_casino_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_casino_list
//
public class Tm_casino_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Reads only obj[0]. An empty row array throws IndexOutOfRangeException.
	/// </summary>
	public int casino_template_id;
	
	public void Parse(object[] obj)
	{
		casino_template_id = Convert.ToInt32( obj[0] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_casino_drum
//
public class Tm_casino_drum : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of three integer columns.
	/// </summary>
	public Tm_casino_drum_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_casino_drum_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_casino_drum_list
//
public class Tm_casino_drum_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The column order is casino_template_id, lot_index, effect_id, the same first three columns
	/// as Tm_carrier_supply_list but with a different template field.
	/// </summary>
	public int casino_template_id;
	public int lot_index;
	public int effect_id;
	
	public void Parse(object[] obj)
	{
		casino_template_id = Convert.ToInt32( obj[0] );
		lot_index = Convert.ToInt32( obj[1] );
		effect_id = Convert.ToInt32( obj[2] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_cheer_gacha
//
public class Tm_cheer_gacha : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of three integer columns.
	/// </summary>
	public Tm_cheer_gacha_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_cheer_gacha_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_cheer_gacha_list
//
public class Tm_cheer_gacha_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The type, template_id, value triple here also appears in Tm_collection_bonus_list at obj[1]
	/// to obj[3] and in Tm_colosseum_chain_reward_list at obj[1] to obj[3]. In this table it starts
	/// at obj[0].
	/// </summary>
	public int type;
	public int template_id;
	public int value;
	
	public void Parse(object[] obj)
	{
		type = Convert.ToInt32( obj[0] );
		template_id = Convert.ToInt32( obj[1] );
		value = Convert.ToInt32( obj[2] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_coin_shop_list
//
public class Tm_coin_shop_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The wrapper is named Tm_coin_shop_list, so its row class carries the doubled suffix
	/// Tm_coin_shop_list_list.
	/// </summary>
	public Tm_coin_shop_list_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_coin_shop_list_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_coin_shop_list_list
//
public class Tm_coin_shop_list_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Eight integer columns in declaration order, item_template_id at obj[0] through view_priority
	/// at obj[7].
	/// </summary>
	public int item_template_id;
	public int gain_type;
	public int gain_template_id;
	public int gain_value;
	public int coin;
	public int count;
	public int draw_flag;
	public int view_priority;
	
	public void Parse(object[] obj)
	{
		item_template_id = Convert.ToInt32( obj[0] );
		gain_type = Convert.ToInt32( obj[1] );
		gain_template_id = Convert.ToInt32( obj[2] );
		gain_value = Convert.ToInt32( obj[3] );
		coin = Convert.ToInt32( obj[4] );
		count = Convert.ToInt32( obj[5] );
		draw_flag = Convert.ToInt32( obj[6] );
		view_priority = Convert.ToInt32( obj[7] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_bonus
//
public class Tm_collection_bonus : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of five integer columns.
	/// </summary>
	public Tm_collection_bonus_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_collection_bonus_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_bonus_list
//
public class Tm_collection_bonus_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// page is column 0, the type, template_id, value triple is at obj[1] to obj[3], and
	/// collection_id is last at obj[4].
	/// </summary>
	public int page;
	public int type;
	public int template_id;
	public int value;
	public int collection_id;
	
	public void Parse(object[] obj)
	{
		page = Convert.ToInt32( obj[0] );
		type = Convert.ToInt32( obj[1] );
		template_id = Convert.ToInt32( obj[2] );
		value = Convert.ToInt32( obj[3] );
		collection_id = Convert.ToInt32( obj[4] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_content
//
public class Tm_collection_content : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of two integer columns.
	/// </summary>
	public Tm_collection_content_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_collection_content_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_content_list
//
public class Tm_collection_content_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// content at obj[0] and page at obj[1]. content is also column 0 of
	/// Tm_collection_content_text_list.
	/// </summary>
	public int content;
	public int page;
	
	public void Parse(object[] obj)
	{
		content = Convert.ToInt32( obj[0] );
		page = Convert.ToInt32( obj[1] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_content_text
//
public class Tm_collection_content_text : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows that pair a content value with a UTF-8 title.
	/// </summary>
	public Tm_collection_content_text_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_collection_content_text_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_collection_content_text_list
//
public class Tm_collection_content_text_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// content is converted before title is decoded, so a bad title element still leaves content
	/// updated when the call throws.
	/// </summary>
	public int content;
	public string title;
	
	public void Parse(object[] obj)
	{
		content = Convert.ToInt32( obj[0] );
		title = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum
//
public class Tm_colosseum : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of one id and six time columns.
	/// </summary>
	public Tm_colosseum_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_list
//
public class Tm_colosseum_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The six ulong columns come in start/end pairs at obj[1] and obj[2], obj[3] and obj[4], and
	/// obj[5] and obj[6]. Parse does not check that a start precedes its end.
	/// </summary>
	public int colosseum_template_id;
	public ulong start_datetime;
	public ulong end_datetime;
	public ulong interim_start_datetime;
	public ulong interim_end_datetime;
	public ulong second_start_datetime;
	public ulong second_end_datetime;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		// Convert.ToUInt64 throws OverflowException for a negative value. Unlike the int columns,
		// these accept no negative numbers. A null element gives 0.
		start_datetime = Convert.ToUInt64( obj[1] );
		end_datetime = Convert.ToUInt64( obj[2] );
		interim_start_datetime = Convert.ToUInt64( obj[3] );
		interim_end_datetime = Convert.ToUInt64( obj[4] );
		second_start_datetime = Convert.ToUInt64( obj[5] );
		second_end_datetime = Convert.ToUInt64( obj[6] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_chain_reward
//
public class Tm_colosseum_chain_reward : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of four integer columns keyed by chain.
	/// </summary>
	public Tm_colosseum_chain_reward_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_chain_reward_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_chain_reward_list
//
public class Tm_colosseum_chain_reward_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// chain is column 0, followed by the type, template_id, value triple at obj[1] to obj[3].
	/// </summary>
	public int chain;
	public int type;
	public int template_id;
	public int value;
	
	public void Parse(object[] obj)
	{
		chain = Convert.ToInt32( obj[0] );
		type = Convert.ToInt32( obj[1] );
		template_id = Convert.ToInt32( obj[2] );
		value = Convert.ToInt32( obj[3] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_interimreward
//
public class Tm_colosseum_interimreward : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows with the same five-column layout as Tm_colosseum_reward_list.
	/// </summary>
	public Tm_colosseum_interimreward_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_interimreward_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_interimreward_list
//
public class Tm_colosseum_interimreward_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The columns are colosseum_template_id, league_index, tier_id, start_rank and end_rank.
	/// start_rank and end_rank at obj[3] and obj[4] are stored as given, with no check that
	/// start_rank is not greater than end_rank.
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int tier_id;
	public int start_rank;
	public int end_rank;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		tier_id = Convert.ToInt32( obj[2] );
		start_rank = Convert.ToInt32( obj[3] );
		end_rank = Convert.ToInt32( obj[4] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_leage
//
public class Tm_colosseum_leage : ZALDENEX.Net.IMsgPack
{
	public Tm_colosseum_leage_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_leage_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_leage_list
//
public class Tm_colosseum_leage_list : ZALDENEX.Net.IMsgPack
{
	
	public void Parse(object[] obj)
	{
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league
//
public class Tm_colosseum_league : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of nineteen integer columns keyed by colosseum_template_id and league_index.
	/// </summary>
	public Tm_colosseum_league_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_league_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_list
//
public class Tm_colosseum_league_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The index for each column is written explicitly in Parse, so reordering these declarations
	/// changes nothing. Only changing an index in Parse moves a column.
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int sort_index;
	public int name_index;
	/// <summary>
	/// player_level_start and player_level_end at obj[4] and obj[5], like card_level_start and
	/// card_level_end at obj[12] and obj[13], are stored as separate values with no range check
	/// between them.
	/// </summary>
	public int player_level_start;
	public int player_level_end;
	public int card_same;
	public int card_count_sr;
	public int card_count_ur;
	public int card_count_s0;
	public int card_count_s1;
	public int card_count_s2;
	public int card_level_start;
	public int card_level_end;
	/// <summary>
	/// card_bit_special is read at obj[14] as a plain int. Parse does not split it into parts.
	/// </summary>
	public int card_bit_special;
	public int card_count_special;
	public int card_count_sur;
	/// <summary>
	/// card_count_min and card_count_max are the last two columns, at obj[17] and obj[18], so a row
	/// needs at least 19 elements.
	/// </summary>
	public int card_count_min;
	public int card_count_max;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		sort_index = Convert.ToInt32( obj[2] );
		name_index = Convert.ToInt32( obj[3] );
		player_level_start = Convert.ToInt32( obj[4] );
		player_level_end = Convert.ToInt32( obj[5] );
		card_same = Convert.ToInt32( obj[6] );
		card_count_sr = Convert.ToInt32( obj[7] );
		card_count_ur = Convert.ToInt32( obj[8] );
		card_count_s0 = Convert.ToInt32( obj[9] );
		card_count_s1 = Convert.ToInt32( obj[10] );
		card_count_s2 = Convert.ToInt32( obj[11] );
		card_level_start = Convert.ToInt32( obj[12] );
		card_level_end = Convert.ToInt32( obj[13] );
		card_bit_special = Convert.ToInt32( obj[14] );
		card_count_special = Convert.ToInt32( obj[15] );
		card_count_sur = Convert.ToInt32( obj[16] );
		card_count_min = Convert.ToInt32( obj[17] );
		card_count_max = Convert.ToInt32( obj[18] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_filter
//
public class Tm_colosseum_league_filter : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of three integer columns.
	/// </summary>
	public Tm_colosseum_league_filter_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_league_filter_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_filter_list
//
public class Tm_colosseum_league_filter_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// colosseum_template_id and league_index are columns 0 and 1, the same positions they have in
	/// most colosseum league tables here, and card_template_id is at obj[2].
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int card_template_id;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		card_template_id = Convert.ToInt32( obj[2] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_rank
//
public class Tm_colosseum_league_rank : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of twelve integer columns.
	/// </summary>
	public Tm_colosseum_league_rank_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_league_rank_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_rank_list
//
public class Tm_colosseum_league_rank_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// After the two key columns, the ten remaining fields read obj[2] to obj[11] in declaration
	/// order, from ss at obj[2] through e at obj[11].
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int ss;
	public int s;
	public int aa;
	public int a;
	public int bb;
	public int b;
	public int cc;
	public int c;
	public int d;
	public int e;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		ss = Convert.ToInt32( obj[2] );
		s = Convert.ToInt32( obj[3] );
		aa = Convert.ToInt32( obj[4] );
		a = Convert.ToInt32( obj[5] );
		bb = Convert.ToInt32( obj[6] );
		b = Convert.ToInt32( obj[7] );
		cc = Convert.ToInt32( obj[8] );
		c = Convert.ToInt32( obj[9] );
		d = Convert.ToInt32( obj[10] );
		e = Convert.ToInt32( obj[11] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_text
//
public class Tm_colosseum_league_text : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows carrying two UTF-8 strings per league.
	/// </summary>
	public Tm_colosseum_league_text_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_league_text_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_league_text_list
//
public class Tm_colosseum_league_text_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// name is decoded before qualification. If obj[3] is not a byte[], the call throws with name
	/// already updated.
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public string name;
	public string qualification;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		name = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
		qualification = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_deck
//
public class Tm_colosseum_npc_deck : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of sixteen integer columns keyed by npc_deck_template_id and card_index.
	/// </summary>
	public Tm_colosseum_npc_deck_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_npc_deck_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_deck_list
//
public class Tm_colosseum_npc_deck_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The ext_ columns sit at obj[5] to obj[10] in the hp, mp, atk, def, spd, int order. Only
	/// three ability columns follow at obj[11] to obj[13], against five in Tm_card_list. equip_0
	/// and equip_0_level close the row at obj[14] and obj[15].
	/// </summary>
	public int npc_deck_template_id;
	public int card_index;
	public int card_template_id;
	public int type;
	public int level;
	public int ext_hp;
	public int ext_mp;
	public int ext_atk;
	public int ext_def;
	public int ext_spd;
	public int ext_int;
	public int ability_0;
	public int ability_1;
	public int ability_2;
	public int equip_0;
	public int equip_0_level;
	
	public void Parse(object[] obj)
	{
		npc_deck_template_id = Convert.ToInt32( obj[0] );
		card_index = Convert.ToInt32( obj[1] );
		card_template_id = Convert.ToInt32( obj[2] );
		type = Convert.ToInt32( obj[3] );
		level = Convert.ToInt32( obj[4] );
		ext_hp = Convert.ToInt32( obj[5] );
		ext_mp = Convert.ToInt32( obj[6] );
		ext_atk = Convert.ToInt32( obj[7] );
		ext_def = Convert.ToInt32( obj[8] );
		ext_spd = Convert.ToInt32( obj[9] );
		ext_int = Convert.ToInt32( obj[10] );
		ability_0 = Convert.ToInt32( obj[11] );
		ability_1 = Convert.ToInt32( obj[12] );
		ability_2 = Convert.ToInt32( obj[13] );
		equip_0 = Convert.ToInt32( obj[14] );
		equip_0_level = Convert.ToInt32( obj[15] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_distribution
//
public class Tm_colosseum_npc_distribution : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of three integer columns.
	/// </summary>
	public Tm_colosseum_npc_distribution_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_npc_distribution_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_distribution_list
//
public class Tm_colosseum_npc_distribution_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The columns are colosseum_template_id, league_index and tier, at obj[0] to obj[2].
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int tier;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		tier = Convert.ToInt32( obj[2] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_npc
//
public class Tm_colosseum_npc_npc : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of four integer columns keyed by colosseum_template_id and npc_index.
	/// </summary>
	public Tm_colosseum_npc_npc_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_npc_npc_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_npc_list
//
public class Tm_colosseum_npc_npc_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// npc_name and npc_icon are read with Convert.ToInt32, not decoded as text. A byte[] element
	/// in either column throws InvalidCastException, because byte[] is not IConvertible.
	/// </summary>
	public int colosseum_template_id;
	public int npc_index;
	public int npc_name;
	public int npc_icon;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		npc_index = Convert.ToInt32( obj[1] );
		npc_name = Convert.ToInt32( obj[2] );
		npc_icon = Convert.ToInt32( obj[3] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_reward
//
public class Tm_colosseum_npc_reward : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of two integer columns.
	/// </summary>
	public Tm_colosseum_npc_reward_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_npc_reward_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_npc_reward_list
//
public class Tm_colosseum_npc_reward_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// npc_reward_template_id at obj[0] and reward_index at obj[1].
	/// </summary>
	public int npc_reward_template_id;
	public int reward_index;
	
	public void Parse(object[] obj)
	{
		npc_reward_template_id = Convert.ToInt32( obj[0] );
		reward_index = Convert.ToInt32( obj[1] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_point
//
public class Tm_colosseum_point : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of four integer columns.
	/// </summary>
	public Tm_colosseum_point_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_point_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_point_list
//
public class Tm_colosseum_point_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The columns are type, value0, value1 and point, at obj[0] to obj[3].
	/// </summary>
	public int type;
	public int value0;
	public int value1;
	public int point;
	
	public void Parse(object[] obj)
	{
		type = Convert.ToInt32( obj[0] );
		value0 = Convert.ToInt32( obj[1] );
		value1 = Convert.ToInt32( obj[2] );
		point = Convert.ToInt32( obj[3] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_reward
//
public class Tm_colosseum_reward : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows sharing the five-column layout of Tm_colosseum_interimreward_list.
	/// </summary>
	public Tm_colosseum_reward_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_reward_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_reward_list
//
public class Tm_colosseum_reward_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// start_rank and end_rank at obj[3] and obj[4] are kept as given. Parse does not check
	/// ordering or overlap between rows.
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int tier_id;
	public int start_rank;
	public int end_rank;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		tier_id = Convert.ToInt32( obj[2] );
		start_rank = Convert.ToInt32( obj[3] );
		end_rank = Convert.ToInt32( obj[4] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_rival
//
public class Tm_colosseum_rival : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Rows of four integer columns.
	/// </summary>
	public Tm_colosseum_rival_list[] items;
	
	public void Parse(object[] obj)
	{
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_rival_list>(obj);
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_rival_list
//
public class Tm_colosseum_rival_list : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// The columns are colosseum_template_id, league_index, rival_index and rival_icon, at obj[0]
	/// to obj[3]. rival_icon is an int, like npc_icon above.
	/// </summary>
	public int colosseum_template_id;
	public int league_index;
	public int rival_index;
	public int rival_icon;
	
	public void Parse(object[] obj)
	{
		colosseum_template_id = Convert.ToInt32( obj[0] );
		league_index = Convert.ToInt32( obj[1] );
		rival_index = Convert.ToInt32( obj[2] );
		rival_icon = Convert.ToInt32( obj[3] );
		
	}
}

///////////////////////////////////////////////////////////////
//
// Tm_colosseum_rival_card
//
public class Tm_colosseum_rival_card : ZALDENEX.Net.IMsgPack
{
	/// <summary>
	/// Same wrapper pattern as the other tables: items is replaced as a whole on every Parse.
	/// </summary>
	public Tm_colosseum_rival_card_list[] items;
	
	public void Parse(object[] obj)
	{
		// obj here is the whole table, given to MsgPackHelper.ParseArrayList typed on
		// Tm_colosseum_rival_card_list.
		items = MsgPackHelper.ParseArrayList<Tm_colosseum_rival_card_list>(obj);
	}
}

} // ZALDENEX.Net
} // namespace ZALDENEX
