/*
 * Turns positional MessagePack rows into typed objects, one class pair per table. Each container
 * class (for example Tm_equip) hands its whole object array to MsgPackHelper.ParseArrayList,
 * naming its row class as the type argument, and stores the resulting array in items. Each row
 * class (for example Tm_equip_list) copies elements out of its own object array by fixed index
 * into public fields. Numbers go through Convert.ToInt32 or Convert.ToUInt64, and strings are
 * UTF-8 decoded from byte arrays. A caller creates an instance with the empty constructor, calls
 * Parse, and only then reads the fields, since nothing is set before Parse runs.
 */
using System;
using System.Text;
using MsgPack;

namespace ZALDENEX.Net
{
	/// <summary>
	/// One row of ten int columns. Parse reads obj[0] through obj[9], so a shorter array throws
	/// IndexOutOfRangeException, and any extra trailing elements are ignored.
	/// </summary>
	public class Tm_colosseum_rival_card_list : IMsgPack
	{
		public int colosseum_template_id;
		public int league_index;
		public int rival_index;
		public int card_index;
		public int card_template_id;
		public int type;
		public int level;
		public int ability_0;
		public int ability_1;
		public int ability_2;
		
		public Tm_colosseum_rival_card_list()
		{
		}

		/// <summary>
		/// Convert.ToInt32 accepts any boxed numeric type the decoder produces, such as a long 7
		/// becoming 7. A null element becomes 0 instead of throwing, and a value outside the int
		/// range throws OverflowException. Fields are assigned in index order, so a throw partway
		/// through leaves the earlier fields set and the later ones at their defaults.
		/// </summary>
		public void Parse(object[] obj)
		{
			colosseum_template_id = System.Convert.ToInt32(obj[0]);
			league_index = System.Convert.ToInt32(obj[1]);
			rival_index = System.Convert.ToInt32(obj[2]);
			card_index = System.Convert.ToInt32(obj[3]);
			card_template_id = System.Convert.ToInt32(obj[4]);
			type = System.Convert.ToInt32(obj[5]);
			level = System.Convert.ToInt32(obj[6]);
			// The three ability columns sit next to each other, with ability_k read from index 7 +
			// k; for example, ability_2 comes from obj[9].
			ability_0 = System.Convert.ToInt32(obj[7]);
			ability_1 = System.Convert.ToInt32(obj[8]);
			ability_2 = System.Convert.ToInt32(obj[9]);
		}
	}

	/// <summary>
	/// Container for the point table. It keeps no state beyond items, which holds one
	/// Tm_colosseum_rival_point_list per parsed row.
	/// </summary>
	public class Tm_colosseum_rival_point : IMsgPack
	{
		public Tm_colosseum_rival_point_list[] items;
		
		public Tm_colosseum_rival_point()
		{
		}

		/// <summary>
		/// Each call assigns a new array to items and drops any earlier one. The row layout lives
		/// only in the row class's Parse, not here.
		/// </summary>
		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_rival_point_list>(obj);
		}
	}

	/// <summary>
	/// Two-column row, with point at index 0 and count at index 1, both converted with
	/// Convert.ToInt32.
	/// </summary>
	public class Tm_colosseum_rival_point_list : IMsgPack
	{
		public int point;
		public int count;
		
		public Tm_colosseum_rival_point_list()
		{
		}

		public void Parse(object[] obj)
		{
			point = System.Convert.ToInt32(obj[0]);
			count = System.Convert.ToInt32(obj[1]);
		}
	}

	public class Tm_colosseum_rival_text : IMsgPack
	{
		public Tm_colosseum_rival_text_list[] items;
		
		public Tm_colosseum_rival_text()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_rival_text_list>(obj);
		}
	}

	/// <summary>
	/// Row keyed by three int columns (colosseum template, league and rival index), followed by one
	/// text column.
	/// </summary>
	public class Tm_colosseum_rival_text_list : IMsgPack
	{
		public int colosseum_template_id;
		public int league_index;
		public int rival_index;
		public string player_name;
		
		public Tm_colosseum_rival_text_list()
		{
		}

		public void Parse(object[] obj)
		{
			colosseum_template_id = System.Convert.ToInt32(obj[0]);
			league_index = System.Convert.ToInt32(obj[1]);
			rival_index = System.Convert.ToInt32(obj[2]);
			// `obj[3] as byte[]` gives null when the element is not a byte array, such as a
			// decoded string or nil, and Encoding.UTF8.GetString then throws
			// ArgumentNullException. Text columns must therefore arrive as raw bytes. Invalid
			// UTF-8 sequences become replacement characters rather than throwing.
			player_name = Encoding.UTF8.GetString(obj[3] as byte[]);
		}
	}

	/// <summary>
	/// Container for the round-number reward table, following the same items-array pattern as the
	/// other containers.
	/// </summary>
	public class Tm_colosseum_roundnumber_reward : IMsgPack
	{
		public Tm_colosseum_roundnumber_reward_list[] items;
		
		public Tm_colosseum_roundnumber_reward()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_roundnumber_reward_list>(obj);
		}
	}

	/// <summary>
	/// Three int columns: template id at 0, league index at 1, rank at 2.
	/// </summary>
	public class Tm_colosseum_roundnumber_reward_list : IMsgPack
	{
		public int colosseum_template_id;
		public int league_index;
		public int rank;
		
		public Tm_colosseum_roundnumber_reward_list()
		{
		}

		public void Parse(object[] obj)
		{
			colosseum_template_id = System.Convert.ToInt32(obj[0]);
			league_index = System.Convert.ToInt32(obj[1]);
			rank = System.Convert.ToInt32(obj[2]);
		}
	}

	/// <summary>
	/// Container for the colosseum text table.
	/// </summary>
	public class Tm_colosseum_text : IMsgPack
	{
		public Tm_colosseum_text_list[] items;
		
		public Tm_colosseum_text()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_text_list>(obj);
		}
	}

	/// <summary>
	/// One int key and two strings. Both text columns have the same type, so if the data carried
	/// them in the other order, title and name would swap without any error.
	/// </summary>
	public class Tm_colosseum_text_list : IMsgPack
	{
		public int colosseum_template_id;
		public string title;
		public string name;
		
		public Tm_colosseum_text_list()
		{
		}

		public void Parse(object[] obj)
		{
			colosseum_template_id = System.Convert.ToInt32(obj[0]);
			title = Encoding.UTF8.GetString(obj[1] as byte[]);
			name = Encoding.UTF8.GetString(obj[2] as byte[]);
		}
	}

	/// <summary>
	/// Container for the tier text table.
	/// </summary>
	public class Tm_colosseum_tier_text : IMsgPack
	{
		public Tm_colosseum_tier_text_list[] items;
		
		public Tm_colosseum_tier_text()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_colosseum_tier_text_list>(obj);
		}
	}

	/// <summary>
	/// Maps tier_id (index 0) to tier_name (index 1, UTF-8 decoded).
	/// </summary>
	public class Tm_colosseum_tier_text_list : IMsgPack
	{
		public int tier_id;
		public string tier_name;
		
		public Tm_colosseum_tier_text_list()
		{
		}

		public void Parse(object[] obj)
		{
			tier_id = System.Convert.ToInt32(obj[0]);
			tier_name = Encoding.UTF8.GetString(obj[1] as byte[]);
		}
	}

	/// <summary>
	/// Container for the equip table.
	/// </summary>
	public class Tm_equip : IMsgPack
	{
		public Tm_equip_list[] items;
		
		public Tm_equip()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_equip_list>(obj);
		}
	}

	/// <summary>
	/// Ten columns: three ints, six effect ints, then one string. A row needs at least ten
	/// elements.
	/// </summary>
	public class Tm_equip_list : IMsgPack
	{
		public int equip_template_id;
		public int fusion_sacrifice_type;
		public int fusion_sacrifice_limit;
		public int equip_eff_0;
		public int equip_eff_1;
		public int equip_eff_2;
		public int equip_eff_3;
		public int equip_eff_4;
		public int equip_eff_5;
		public string icon_id;
		
		public Tm_equip_list()
		{
		}

		public void Parse(object[] obj)
		{
			equip_template_id = System.Convert.ToInt32(obj[0]);
			fusion_sacrifice_type = System.Convert.ToInt32(obj[1]);
			fusion_sacrifice_limit = System.Convert.ToInt32(obj[2]);
			// Effect slot k is read from index 3 + k, so equip_eff_0 comes from obj[3] and
			// equip_eff_5 from obj[8].
			equip_eff_0 = System.Convert.ToInt32(obj[3]);
			equip_eff_1 = System.Convert.ToInt32(obj[4]);
			equip_eff_2 = System.Convert.ToInt32(obj[5]);
			equip_eff_3 = System.Convert.ToInt32(obj[6]);
			equip_eff_4 = System.Convert.ToInt32(obj[7]);
			equip_eff_5 = System.Convert.ToInt32(obj[8]);
			// The only text column comes last, at index 9, after the nine int columns, and must be
			// a byte array like every other decoded string here.
			icon_id = Encoding.UTF8.GetString(obj[9] as byte[]);
		}
	}

	/// <summary>
	/// Container for the equip effect table.
	/// </summary>
	public class Tm_equip_effect : IMsgPack
	{
		public Tm_equip_effect_list[] items;
		
		public Tm_equip_effect()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_equip_effect_list>(obj);
		}
	}

	/// <summary>
	/// Four int header columns followed by three init/diff pairs, ten ints in all.
	/// </summary>
	public class Tm_equip_effect_list : IMsgPack
	{
		public int equip_effect_template_id;
		public int filter_type;
		public int type;
		public int target;
		public int effect_0_init;
		public int effect_0_diff;
		public int effect_1_init;
		public int effect_1_diff;
		public int effect_2_init;
		public int effect_2_diff;
		
		public Tm_equip_effect_list()
		{
		}

		public void Parse(object[] obj)
		{
			equip_effect_template_id = System.Convert.ToInt32(obj[0]);
			filter_type = System.Convert.ToInt32(obj[1]);
			type = System.Convert.ToInt32(obj[2]);
			target = System.Convert.ToInt32(obj[3]);
			// The pairs alternate, with effect_k_init at index 4 + 2k and effect_k_diff at 5 + 2k.
			// For example, effect_1 reads obj[6] and obj[7], and effect_2 reads obj[8] and obj[9].
			effect_0_init = System.Convert.ToInt32(obj[4]);
			effect_0_diff = System.Convert.ToInt32(obj[5]);
			effect_1_init = System.Convert.ToInt32(obj[6]);
			effect_1_diff = System.Convert.ToInt32(obj[7]);
			effect_2_init = System.Convert.ToInt32(obj[8]);
			effect_2_diff = System.Convert.ToInt32(obj[9]);
		}
	}

	/// <summary>
	/// Container for the equip level-up table.
	/// </summary>
	public class Tm_equip_levelup : IMsgPack
	{
		public Tm_equip_levelup_list[] items;
		
		public Tm_equip_levelup()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_equip_levelup_list>(obj);
		}
	}

	/// <summary>
	/// Row keyed by level rather than by a template id, with three more int columns after it.
	/// </summary>
	public class Tm_equip_levelup_list : IMsgPack
	{
		public int level;
		public int probability;
		public int equip_levelup_kit_id;
		public int need_gp;
		
		public Tm_equip_levelup_list()
		{
		}

		public void Parse(object[] obj)
		{
			level = System.Convert.ToInt32(obj[0]);
			probability = System.Convert.ToInt32(obj[1]);
			equip_levelup_kit_id = System.Convert.ToInt32(obj[2]);
			need_gp = System.Convert.ToInt32(obj[3]);
		}
	}

	/// <summary>
	/// Container for the gem table.
	/// </summary>
	public class Tm_gem : IMsgPack
	{
		public Tm_gem_list[] items;
		
		public Tm_gem()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_gem_list>(obj);
		}
	}

	/// <summary>
	/// Four int columns read from indices 0 to 3.
	/// </summary>
	public class Tm_gem_list : IMsgPack
	{
		public int gem_template_id;
		public int type;
		public int attribute;
		public int value;
		
		public Tm_gem_list()
		{
		}

		public void Parse(object[] obj)
		{
			gem_template_id = System.Convert.ToInt32(obj[0]);
			type = System.Convert.ToInt32(obj[1]);
			attribute = System.Convert.ToInt32(obj[2]);
			value = System.Convert.ToInt32(obj[3]);
		}
	}

	/// <summary>
	/// Container for the gem name table.
	/// </summary>
	public class Tm_gem_name : IMsgPack
	{
		public Tm_gem_name_list[] items;
		
		public Tm_gem_name()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_gem_name_list>(obj);
		}
	}

	/// <summary>
	/// Pairs a gem template id (index 0) with its UTF-8 name (index 1).
	/// </summary>
	public class Tm_gem_name_list : IMsgPack
	{
		public int gem_template_id;
		public string name;
		
		public Tm_gem_name_list()
		{
		}

		public void Parse(object[] obj)
		{
			gem_template_id = System.Convert.ToInt32(obj[0]);
			name = Encoding.UTF8.GetString(obj[1] as byte[]);
		}
	}

	/// <summary>
	/// Container for the hunt table, the widest row set in this group.
	/// </summary>
	public class Tm_hunt : IMsgPack
	{
		public Tm_hunt_list[] items;
		
		public Tm_hunt()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_list>(obj);
		}
	}

	/// <summary>
	/// Seventeen int columns, read from indices 0 through 16. A row array needs at least seventeen
	/// elements.
	/// </summary>
	public class Tm_hunt_list : IMsgPack
	{
		public int hunt_template_id;
		public int page_index;
		public int area_index;
		public int map_asset_id;
		public int zombie_count;
		public int unlock_level;
		/// <summary>
		/// start_date and end_date are read as int through Convert.ToInt32, unlike the ulong
		/// datetime columns of the login bonus rows. A stored value above int.MaxValue would throw
		/// OverflowException here.
		/// </summary>
		public int start_date;
		public int end_date;
		public int hunt_gimmick_id;
		public int invisible;
		public int walker;
		public int attacker;
		public int hunter;
		public int straight;
		public int casino_template_id;
		public int carrier_template_id;
		public int has_extension;
		
		public Tm_hunt_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			page_index = System.Convert.ToInt32(obj[1]);
			area_index = System.Convert.ToInt32(obj[2]);
			map_asset_id = System.Convert.ToInt32(obj[3]);
			zombie_count = System.Convert.ToInt32(obj[4]);
			unlock_level = System.Convert.ToInt32(obj[5]);
			start_date = System.Convert.ToInt32(obj[6]);
			end_date = System.Convert.ToInt32(obj[7]);
			// hunt_gimmick_id holds the same kind of key as Tm_hunt_gimmick_list.hunt_gimmick_id,
			// which lets a hunt row be matched to a gimmick row.
			hunt_gimmick_id = System.Convert.ToInt32(obj[8]);
			invisible = System.Convert.ToInt32(obj[9]);
			walker = System.Convert.ToInt32(obj[10]);
			attacker = System.Convert.ToInt32(obj[11]);
			hunter = System.Convert.ToInt32(obj[12]);
			straight = System.Convert.ToInt32(obj[13]);
			// casino_template_id and carrier_template_id are plain ints copied from indices 14 and
			// 15, with no lookup done here.
			casino_template_id = System.Convert.ToInt32(obj[14]);
			carrier_template_id = System.Convert.ToInt32(obj[15]);
			has_extension = System.Convert.ToInt32(obj[16]);
		}
	}

	/// <summary>
	/// Container for the hunt card table.
	/// </summary>
	public class Tm_hunt_card : IMsgPack
	{
		public Tm_hunt_card_list[] items;
		
		public Tm_hunt_card()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_card_list>(obj);
		}
	}

	/// <summary>
	/// One row per hunt/card pairing, so a hunt with several cards appears in several rows sharing
	/// the same hunt_template_id.
	/// </summary>
	public class Tm_hunt_card_list : IMsgPack
	{
		public int hunt_template_id;
		public int card_template_id;
		
		public Tm_hunt_card_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			card_template_id = System.Convert.ToInt32(obj[1]);
		}
	}

	public class Tm_hunt_datetime : IMsgPack
	{
		public Tm_hunt_datetime_list[] items;
		
		public Tm_hunt_datetime()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_datetime_list>(obj);
		}
	}

	public class Tm_hunt_datetime_list : IMsgPack
	{
		
		public Tm_hunt_datetime_list()
		{
		}

		public void Parse(object[] obj)
		{
		}
	}

	public class Tm_hunt_equip : IMsgPack
	{
		public Tm_hunt_equip_list[] items;
		
		public Tm_hunt_equip()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_equip_list>(obj);
		}
	}

	public class Tm_hunt_equip_list : IMsgPack
	{
		
		public Tm_hunt_equip_list()
		{
		}

		public void Parse(object[] obj)
		{
		}
	}

	/// <summary>
	/// Container for the hunt event datetime table.
	/// </summary>
	public class Tm_hunt_event_datetime : IMsgPack
	{
		public Tm_hunt_event_datetime_list[] items;
		
		public Tm_hunt_event_datetime()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_event_datetime_list>(obj);
		}
	}

	/// <summary>
	/// Only obj[0] is read. Any later elements in the row are ignored.
	/// </summary>
	public class Tm_hunt_event_datetime_list : IMsgPack
	{
		public int hunt_template_id;
		
		public Tm_hunt_event_datetime_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the extended silhouette table.
	/// </summary>
	public class Tm_hunt_extend_silhouette : IMsgPack
	{
		public Tm_hunt_extend_silhouette_list[] items;
		
		public Tm_hunt_extend_silhouette()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_extend_silhouette_list>(obj);
		}
	}

	/// <summary>
	/// Reads just the hunt template id from index 0.
	/// </summary>
	public class Tm_hunt_extend_silhouette_list : IMsgPack
	{
		public int hunt_template_id;
		
		public Tm_hunt_extend_silhouette_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the hunt extension table.
	/// </summary>
	public class Tm_hunt_extension : IMsgPack
	{
		public Tm_hunt_extension_list[] items;
		
		public Tm_hunt_extension()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_extension_list>(obj);
		}
	}

	/// <summary>
	/// Two int columns: hunt template id and type.
	/// </summary>
	public class Tm_hunt_extension_list : IMsgPack
	{
		public int hunt_template_id;
		public int type;
		
		public Tm_hunt_extension_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			type = System.Convert.ToInt32(obj[1]);
		}
	}

	/// <summary>
	/// Container for the hunt extension effect table.
	/// </summary>
	public class Tm_hunt_extension_effect : IMsgPack
	{
		public Tm_hunt_extension_effect_list[] items;
		
		public Tm_hunt_extension_effect()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_extension_effect_list>(obj);
		}
	}

	/// <summary>
	/// Eight int columns. value0 through value3 sit at indices 4 through 7, that is value_k at
	/// index 4 + k.
	/// </summary>
	public class Tm_hunt_extension_effect_list : IMsgPack
	{
		public int hunt_template_id;
		public int lot_index;
		public int effect_id;
		public int type;
		public int value0;
		public int value1;
		public int value2;
		public int value3;
		
		public Tm_hunt_extension_effect_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			lot_index = System.Convert.ToInt32(obj[1]);
			effect_id = System.Convert.ToInt32(obj[2]);
			type = System.Convert.ToInt32(obj[3]);
			value0 = System.Convert.ToInt32(obj[4]);
			value1 = System.Convert.ToInt32(obj[5]);
			value2 = System.Convert.ToInt32(obj[6]);
			value3 = System.Convert.ToInt32(obj[7]);
		}
	}

	/// <summary>
	/// Container for the gimmick table that hunt rows refer to.
	/// </summary>
	public class Tm_hunt_gimmick : IMsgPack
	{
		public Tm_hunt_gimmick_list[] items;
		
		public Tm_hunt_gimmick()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_gimmick_list>(obj);
		}
	}

	/// <summary>
	/// Six int columns. value_k is read from index 2 + k, so value3 comes from obj[5].
	/// </summary>
	public class Tm_hunt_gimmick_list : IMsgPack
	{
		public int hunt_gimmick_id;
		public int type;
		public int value0;
		public int value1;
		public int value2;
		public int value3;
		
		public Tm_hunt_gimmick_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_gimmick_id = System.Convert.ToInt32(obj[0]);
			type = System.Convert.ToInt32(obj[1]);
			value0 = System.Convert.ToInt32(obj[2]);
			value1 = System.Convert.ToInt32(obj[3]);
			value2 = System.Convert.ToInt32(obj[4]);
			value3 = System.Convert.ToInt32(obj[5]);
		}
	}

	/// <summary>
	/// Container for the movie datetime table.
	/// </summary>
	public class Tm_hunt_movie_datetime : IMsgPack
	{
		public Tm_hunt_movie_datetime_list[] items;
		
		public Tm_hunt_movie_datetime()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_movie_datetime_list>(obj);
		}
	}

	/// <summary>
	/// Like the event datetime row, this reads only the hunt template id at index 0.
	/// </summary>
	public class Tm_hunt_movie_datetime_list : IMsgPack
	{
		public int hunt_template_id;
		
		public Tm_hunt_movie_datetime_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the hunt name table.
	/// </summary>
	public class Tm_hunt_name : IMsgPack
	{
		public Tm_hunt_name_list[] items;
		
		public Tm_hunt_name()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_name_list>(obj);
		}
	}

	/// <summary>
	/// Hunt template id at index 0 and its UTF-8 name at index 1.
	/// </summary>
	public class Tm_hunt_name_list : IMsgPack
	{
		public int hunt_template_id;
		public string name;
		
		public Tm_hunt_name_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			name = Encoding.UTF8.GetString(obj[1] as byte[]);
		}
	}

	public class Tm_hunt_play_limit : IMsgPack
	{
		public Tm_hunt_play_limit_list[] items;
		
		public Tm_hunt_play_limit()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_play_limit_list>(obj);
		}
	}

	public class Tm_hunt_play_limit_list : IMsgPack
	{
		
		public Tm_hunt_play_limit_list()
		{
		}

		public void Parse(object[] obj)
		{
		}
	}

	/// <summary>
	/// Container for the silhouette parameter table.
	/// </summary>
	public class Tm_hunt_silhouette_param : IMsgPack
	{
		public Tm_hunt_silhouette_param_list[] items;
		
		public Tm_hunt_silhouette_param()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_silhouette_param_list>(obj);
		}
	}

	/// <summary>
	/// Twenty int columns at indices 0 through 19. The mixed-case field names are kept exactly as
	/// the data names them.
	/// </summary>
	public class Tm_hunt_silhouette_param_list : IMsgPack
	{
		public int hunt_template_id;
		public int silhouette;
		public int extend_silhouette;
		public int IdleTimeMin;
		public int IdleTimeMax;
		public int WalkRange;
		public int WalkSpdMin;
		public int WalkSpdMax;
		public int WalkAnimSpd;
		public int MoveRange;
		public int AnimBlendTime;
		public int AtkRange;
		public int AttackInterval;
		public int AttackWalkSpd;
		public int AtkAnimSpd;
		public int RunAwayRange;
		public int RunAwaySpd;
		public int RunAwayAnimSpd;
		public int ShadowScale;
		public int Scale;
		
		public Tm_hunt_silhouette_param_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			silhouette = System.Convert.ToInt32(obj[1]);
			extend_silhouette = System.Convert.ToInt32(obj[2]);
			// Every parameter is stored as int. A fractional number in the data would be rounded
			// by Convert.ToInt32 to the nearest even integer on ties, so 2.5 becomes 2 and 3.5
			// becomes 4.
			IdleTimeMin = System.Convert.ToInt32(obj[3]);
			IdleTimeMax = System.Convert.ToInt32(obj[4]);
			WalkRange = System.Convert.ToInt32(obj[5]);
			WalkSpdMin = System.Convert.ToInt32(obj[6]);
			WalkSpdMax = System.Convert.ToInt32(obj[7]);
			WalkAnimSpd = System.Convert.ToInt32(obj[8]);
			MoveRange = System.Convert.ToInt32(obj[9]);
			AnimBlendTime = System.Convert.ToInt32(obj[10]);
			AtkRange = System.Convert.ToInt32(obj[11]);
			AttackInterval = System.Convert.ToInt32(obj[12]);
			AttackWalkSpd = System.Convert.ToInt32(obj[13]);
			AtkAnimSpd = System.Convert.ToInt32(obj[14]);
			RunAwayRange = System.Convert.ToInt32(obj[15]);
			RunAwaySpd = System.Convert.ToInt32(obj[16]);
			RunAwayAnimSpd = System.Convert.ToInt32(obj[17]);
			ShadowScale = System.Convert.ToInt32(obj[18]);
			Scale = System.Convert.ToInt32(obj[19]);
		}
	}

	/// <summary>
	/// Container for the silhouette pattern table.
	/// </summary>
	public class Tm_hunt_silhouette_pattern : IMsgPack
	{
		public Tm_hunt_silhouette_pattern_list[] items;
		
		public Tm_hunt_silhouette_pattern()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_silhouette_pattern_list>(obj);
		}
	}

	/// <summary>
	/// Six int columns: hunt template id and silhouette first, then four ratio columns at indices 2
	/// to 5.
	/// </summary>
	public class Tm_hunt_silhouette_pattern_list : IMsgPack
	{
		public int hunt_template_id;
		public int silhouette;
		public int DamageAtkRatio;
		public int WalkDirRatio;
		public int AtkDirRatio;
		public int RunAwayDirRatio;
		
		public Tm_hunt_silhouette_pattern_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			silhouette = System.Convert.ToInt32(obj[1]);
			DamageAtkRatio = System.Convert.ToInt32(obj[2]);
			WalkDirRatio = System.Convert.ToInt32(obj[3]);
			AtkDirRatio = System.Convert.ToInt32(obj[4]);
			RunAwayDirRatio = System.Convert.ToInt32(obj[5]);
		}
	}

	/// <summary>
	/// Container for the hunt ticket table.
	/// </summary>
	public class Tm_hunt_ticket : IMsgPack
	{
		public Tm_hunt_ticket_list[] items;
		
		public Tm_hunt_ticket()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_hunt_ticket_list>(obj);
		}
	}

	/// <summary>
	/// Six int columns. course and priority sit between the hunt id and the ticket columns, at
	/// indices 1 and 2.
	/// </summary>
	public class Tm_hunt_ticket_list : IMsgPack
	{
		public int hunt_template_id;
		public int course;
		public int priority;
		public int use_type;
		public int ticket_template_id;
		public int count;
		
		public Tm_hunt_ticket_list()
		{
		}

		public void Parse(object[] obj)
		{
			hunt_template_id = System.Convert.ToInt32(obj[0]);
			course = System.Convert.ToInt32(obj[1]);
			priority = System.Convert.ToInt32(obj[2]);
			use_type = System.Convert.ToInt32(obj[3]);
			ticket_template_id = System.Convert.ToInt32(obj[4]);
			count = System.Convert.ToInt32(obj[5]);
		}
	}

	/// <summary>
	/// Container for the fever gauge table.
	/// </summary>
	public class Tm_huntfever_gauge : IMsgPack
	{
		public Tm_huntfever_gauge_list[] items;
		
		public Tm_huntfever_gauge()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_huntfever_gauge_list>(obj);
		}
	}

	/// <summary>
	/// Two int columns: gauge at index 0 and level at index 1.
	/// </summary>
	public class Tm_huntfever_gauge_list : IMsgPack
	{
		public int gauge;
		public int level;
		
		public Tm_huntfever_gauge_list()
		{
		}

		public void Parse(object[] obj)
		{
			gauge = System.Convert.ToInt32(obj[0]);
			level = System.Convert.ToInt32(obj[1]);
		}
	}

	/// <summary>
	/// Container for the icon table.
	/// </summary>
	public class Tm_icon : IMsgPack
	{
		public Tm_icon_list[] items;
		
		public Tm_icon()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_icon_list>(obj);
		}
	}

	/// <summary>
	/// icon_template_id at index 0 and startup at index 1, both ints.
	/// </summary>
	public class Tm_icon_list : IMsgPack
	{
		public int icon_template_id;
		public int startup;
		
		public Tm_icon_list()
		{
		}

		public void Parse(object[] obj)
		{
			icon_template_id = System.Convert.ToInt32(obj[0]);
			startup = System.Convert.ToInt32(obj[1]);
		}
	}

	/// <summary>
	/// Container for the invite table.
	/// </summary>
	public class Tm_invite : IMsgPack
	{
		public Tm_invite_list[] items;
		
		public Tm_invite()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_invite_list>(obj);
		}
	}

	/// <summary>
	/// Reads only the invite template id.
	/// </summary>
	public class Tm_invite_list : IMsgPack
	{
		public int invite_template_id;
		
		public Tm_invite_list()
		{
		}

		public void Parse(object[] obj)
		{
			invite_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the invite reward table.
	/// </summary>
	public class Tm_invite_reward : IMsgPack
	{
		public Tm_invite_reward_list[] items;
		
		public Tm_invite_reward()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_invite_reward_list>(obj);
		}
	}

	/// <summary>
	/// Reads only the invite template id from index 0.
	/// </summary>
	public class Tm_invite_reward_list : IMsgPack
	{
		public int invite_template_id;
		
		public Tm_invite_reward_list()
		{
		}

		public void Parse(object[] obj)
		{
			invite_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the invite text table.
	/// </summary>
	public class Tm_invite_text : IMsgPack
	{
		public Tm_invite_text_list[] items;
		
		public Tm_invite_text()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_invite_text_list>(obj);
		}
	}

	/// <summary>
	/// One int key and three message strings, one per platform column. All three must be byte
	/// arrays, or the decode throws.
	/// </summary>
	public class Tm_invite_text_list : IMsgPack
	{
		public int invite_template_id;
		public string message_ios;
		public string message_android;
		public string message_psvita;
		
		public Tm_invite_text_list()
		{
		}

		public void Parse(object[] obj)
		{
			invite_template_id = System.Convert.ToInt32(obj[0]);
			message_ios = Encoding.UTF8.GetString(obj[1] as byte[]);
			message_android = Encoding.UTF8.GetString(obj[2] as byte[]);
			message_psvita = Encoding.UTF8.GetString(obj[3] as byte[]);
		}
	}

	/// <summary>
	/// Container for the item table.
	/// </summary>
	public class Tm_item : IMsgPack
	{
		public Tm_item_list[] items;
		
		public Tm_item()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_item_list>(obj);
		}
	}

	/// <summary>
	/// Six int columns, from item_template_id at index 0 to disable_trade at index 5.
	/// </summary>
	public class Tm_item_list : IMsgPack
	{
		public int item_template_id;
		public int type;
		public int value;
		public int count_max;
		public int attribute;
		public int disable_trade;
		
		public Tm_item_list()
		{
		}

		public void Parse(object[] obj)
		{
			item_template_id = System.Convert.ToInt32(obj[0]);
			type = System.Convert.ToInt32(obj[1]);
			value = System.Convert.ToInt32(obj[2]);
			count_max = System.Convert.ToInt32(obj[3]);
			attribute = System.Convert.ToInt32(obj[4]);
			disable_trade = System.Convert.ToInt32(obj[5]);
		}
	}

	/// <summary>
	/// Container for the item name table.
	/// </summary>
	public class Tm_item_name : IMsgPack
	{
		public Tm_item_name_list[] items;
		
		public Tm_item_name()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_item_name_list>(obj);
		}
	}

	/// <summary>
	/// Item template id, then name and description as two UTF-8 text columns.
	/// </summary>
	public class Tm_item_name_list : IMsgPack
	{
		public int item_template_id;
		public string name;
		public string description;
		
		public Tm_item_name_list()
		{
		}

		public void Parse(object[] obj)
		{
			item_template_id = System.Convert.ToInt32(obj[0]);
			name = Encoding.UTF8.GetString(obj[1] as byte[]);
			description = Encoding.UTF8.GetString(obj[2] as byte[]);
		}
	}

	/// <summary>
	/// Container for the login bonus table.
	/// </summary>
	public class Tm_loginbonus : IMsgPack
	{
		public Tm_loginbonus_list[] items;
		
		public Tm_loginbonus()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_loginbonus_list>(obj);
		}
	}

	/// <summary>
	/// The two datetime columns are ulong, the only 64-bit fields in this group. The other two
	/// columns are int.
	/// </summary>
	public class Tm_loginbonus_list : IMsgPack
	{
		public int loginbonus_template_id;
		public ulong start_datetime;
		public ulong end_datetime;
		public int bonus_start_count;
		
		public Tm_loginbonus_list()
		{
		}

		public void Parse(object[] obj)
		{
			loginbonus_template_id = System.Convert.ToInt32(obj[0]);
			// Convert.ToUInt64 throws OverflowException for a negative stored value. It accepts
			// anything from 0 up to ulong.MaxValue.
			start_datetime = System.Convert.ToUInt64(obj[1]);
			end_datetime = System.Convert.ToUInt64(obj[2]);
			bonus_start_count = System.Convert.ToInt32(obj[3]);
		}
	}

	/// <summary>
	/// Container for the login bonus reward table.
	/// </summary>
	public class Tm_loginbonus_bonus : IMsgPack
	{
		public Tm_loginbonus_bonus_list[] items;
		
		public Tm_loginbonus_bonus()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_loginbonus_bonus_list>(obj);
		}
	}

	/// <summary>
	/// Three int header columns followed by three reward slots, each a type/template/value triple.
	/// </summary>
	public class Tm_loginbonus_bonus_list : IMsgPack
	{
		public int loginbonus_template_id;
		public int start_count;
		public int end_count;
		public int type_0;
		public int template_id_0;
		public int value_0;
		public int type_1;
		public int template_id_1;
		public int value_1;
		public int type_2;
		public int template_id_2;
		public int value_2;
		
		public Tm_loginbonus_bonus_list()
		{
		}

		public void Parse(object[] obj)
		{
			loginbonus_template_id = System.Convert.ToInt32(obj[0]);
			start_count = System.Convert.ToInt32(obj[1]);
			end_count = System.Convert.ToInt32(obj[2]);
			// Slot k starts at index 3 + 3k. Slot 0 reads indices 3 to 5, and slot 2 reads 9 to
			// 11, so a row needs twelve elements.
			type_0 = System.Convert.ToInt32(obj[3]);
			template_id_0 = System.Convert.ToInt32(obj[4]);
			value_0 = System.Convert.ToInt32(obj[5]);
			type_1 = System.Convert.ToInt32(obj[6]);
			template_id_1 = System.Convert.ToInt32(obj[7]);
			value_1 = System.Convert.ToInt32(obj[8]);
			type_2 = System.Convert.ToInt32(obj[9]);
			template_id_2 = System.Convert.ToInt32(obj[10]);
			value_2 = System.Convert.ToInt32(obj[11]);
		}
	}

	/// <summary>
	/// Container for the login campaign table.
	/// </summary>
	public class Tm_logincampaign : IMsgPack
	{
		public Tm_logincampaign_list[] items;
		
		public Tm_logincampaign()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_logincampaign_list>(obj);
		}
	}

	/// <summary>
	/// Reads only the campaign template id.
	/// </summary>
	public class Tm_logincampaign_list : IMsgPack
	{
		public int logincampaign_template_id;
		
		public Tm_logincampaign_list()
		{
		}

		public void Parse(object[] obj)
		{
			logincampaign_template_id = System.Convert.ToInt32(obj[0]);
		}
	}

	/// <summary>
	/// Container for the login campaign reward table.
	/// </summary>
	public class Tm_logincampaign_bonus : IMsgPack
	{
		public Tm_logincampaign_bonus_list[] items;
		
		public Tm_logincampaign_bonus()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_logincampaign_bonus_list>(obj);
		}
	}

	/// <summary>
	/// Like the login bonus reward row, except that a single count column replaces the start/end
	/// pair. This shifts every slot one index earlier.
	/// </summary>
	public class Tm_logincampaign_bonus_list : IMsgPack
	{
		public int logincampaign_template_id;
		public int count;
		public int type_0;
		public int template_id_0;
		public int value_0;
		public int type_1;
		public int template_id_1;
		public int value_1;
		public int type_2;
		public int template_id_2;
		public int value_2;
		
		public Tm_logincampaign_bonus_list()
		{
		}

		public void Parse(object[] obj)
		{
			logincampaign_template_id = System.Convert.ToInt32(obj[0]);
			count = System.Convert.ToInt32(obj[1]);
			// Slot k starts at index 2 + 3k. For example, slot 1 reads type_1, template_id_1 and
			// value_1 from indices 5, 6 and 7, and the row needs eleven elements.
			type_0 = System.Convert.ToInt32(obj[2]);
			template_id_0 = System.Convert.ToInt32(obj[3]);
			value_0 = System.Convert.ToInt32(obj[4]);
			type_1 = System.Convert.ToInt32(obj[5]);
			template_id_1 = System.Convert.ToInt32(obj[6]);
			value_1 = System.Convert.ToInt32(obj[7]);
			type_2 = System.Convert.ToInt32(obj[8]);
			template_id_2 = System.Convert.ToInt32(obj[9]);
			value_2 = System.Convert.ToInt32(obj[10]);
		}
	}

	/// <summary>
	/// Container for the medal shop table. The row type's name ends in _list_list because the row
	/// class name adds _list to this container's name.
	/// </summary>
	public class Tm_medal_shop_list : IMsgPack
	{
		public Tm_medal_shop_list_list[] items;
		
		public Tm_medal_shop_list()
		{
		}

		public void Parse(object[] obj)
		{
			items = MsgPackHelper.ParseArrayList<Tm_medal_shop_list_list>(obj);
		}
	}
}
