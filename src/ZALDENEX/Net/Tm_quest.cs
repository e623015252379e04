/*
 * Turns quest rows into objects. Tm_quest.items is built by MsgPackHelper.ParseArrayList, and
 * Tm_quest_list.Parse reads a positional array of at least 35 elements, matching index to declared
 * field in order. Every field is Int32 except time_limit, so adding a field means shifting every
 * later index in Parse.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_quest:IMsgPack {
public Tm_quest_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_quest_list>(obj);
}
}
public class Tm_quest_list:IMsgPack{
public Int32 quest_template_id;
public Int32 seanario_id;
public Int32 category;
public Int32 type;
public Int32 number;
public Int32 difficulty;
public Int32 can_restart;
public Int32 can_giveup;
public Int32 can_unlock;
public Int32 occur_char;
public Int32 occur_clear;
public Int32 occur_level;
public Int32 occur_start_date;
public Int32 occur_end_date;
public Int32 occur_start_time;
public Int32 occur_end_time;
public Int32 occur_day;
/// <summary>
/// This is the only UInt64 field, read from index 17. Convert.ToUInt64 throws OverflowException if
/// that element is negative.
/// </summary>
public UInt64 time_limit;
public Int32 time_limit_event_id;
/// <summary>
/// Two reward groups share one layout. Group g fills seven indices from 19+7g: two
/// type/template_id/value triples, then quest_reward_lot_g_template_id. Group 0 spans 19–25 with
/// its lot id at 25, and group 1 spans 26–32 with its lot id at 32.
/// </summary>
public Int32 reward_0_0_type;
public Int32 reward_0_0_template_id;
public Int32 reward_0_0_value;
public Int32 reward_0_1_type;
public Int32 reward_0_1_template_id;
public Int32 reward_0_1_value;
public Int32 quest_reward_lot_0_template_id;
public Int32 reward_1_0_type;
public Int32 reward_1_0_template_id;
public Int32 reward_1_0_value;
public Int32 reward_1_1_type;
public Int32 reward_1_1_template_id;
public Int32 reward_1_1_value;
public Int32 quest_reward_lot_1_template_id;
/// <summary>
/// reward_exp_0 and reward_exp_1 follow both groups, at indices 33 and 34.
/// </summary>
public Int32 reward_exp_0;
public Int32 reward_exp_1;
public void Parse(object[] obj) {
quest_template_id = Convert.ToInt32(obj[0]);
seanario_id = Convert.ToInt32(obj[1]);
category = Convert.ToInt32(obj[2]);
type = Convert.ToInt32(obj[3]);
number = Convert.ToInt32(obj[4]);
difficulty = Convert.ToInt32(obj[5]);
can_restart = Convert.ToInt32(obj[6]);
can_giveup = Convert.ToInt32(obj[7]);
can_unlock = Convert.ToInt32(obj[8]);
occur_char = Convert.ToInt32(obj[9]);
occur_clear = Convert.ToInt32(obj[10]);
occur_level = Convert.ToInt32(obj[11]);
occur_start_date = Convert.ToInt32(obj[12]);
occur_end_date = Convert.ToInt32(obj[13]);
occur_start_time = Convert.ToInt32(obj[14]);
occur_end_time = Convert.ToInt32(obj[15]);
occur_day = Convert.ToInt32(obj[16]);
time_limit = Convert.ToUInt64(obj[17]);
time_limit_event_id = Convert.ToInt32(obj[18]);
reward_0_0_type = Convert.ToInt32(obj[19]);
reward_0_0_template_id = Convert.ToInt32(obj[20]);
reward_0_0_value = Convert.ToInt32(obj[21]);
reward_0_1_type = Convert.ToInt32(obj[22]);
reward_0_1_template_id = Convert.ToInt32(obj[23]);
reward_0_1_value = Convert.ToInt32(obj[24]);
quest_reward_lot_0_template_id = Convert.ToInt32(obj[25]);
reward_1_0_type = Convert.ToInt32(obj[26]);
reward_1_0_template_id = Convert.ToInt32(obj[27]);
reward_1_0_value = Convert.ToInt32(obj[28]);
reward_1_1_type = Convert.ToInt32(obj[29]);
reward_1_1_template_id = Convert.ToInt32(obj[30]);
reward_1_1_value = Convert.ToInt32(obj[31]);
quest_reward_lot_1_template_id = Convert.ToInt32(obj[32]);
reward_exp_0 = Convert.ToInt32(obj[33]);
reward_exp_1 = Convert.ToInt32(obj[34]);
}
}
}
