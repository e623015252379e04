/*
 * Turns mission rows into typed objects. Tm_mission.items is built by MsgPackHelper.ParseArrayList
 * typed to Tm_mission_list. Tm_mission_list.Parse converts one positional array of at least 54
 * elements into Int32 fields. Array index k feeds the k-th declared field, so adding or reordering
 * a field shifts every later index, and Parse must be changed to match.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission:IMsgPack {
/// <summary>
/// Holds the rows produced from obj; it is null until assigned.
/// </summary>
public Tm_mission_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_list>(obj);
}
}
/// <summary>
/// One mission row made only of 32-bit integers. A row shorter than 54 elements makes Parse throw
/// IndexOutOfRangeException part-way through, after the earlier fields have already been
/// overwritten.
/// </summary>
public class Tm_mission_list:IMsgPack{
public Int32 mission_scenario_id;
public Int32 move_hp;
public Int32 move_exp;
public Int32 move_gp_start;
public Int32 move_gp_end;
public Int32 move_retry_hp;
public Int32 move_retry_exp;
public Int32 move_retry_gp_start;
public Int32 move_retry_gp_end;
public Int32 floor;
public Int32 step;
/// <summary>
/// The eight clear_event id/count pairs alternate over indices 11–26. Pair n has its id at 11+2n
/// and its count at 12+2n; for example, pair 3 is read from 17 and 18.
/// </summary>
public Int32 clear_event_id_0;
public Int32 clear_event_count_0;
public Int32 clear_event_id_1;
public Int32 clear_event_count_1;
public Int32 clear_event_id_2;
public Int32 clear_event_count_2;
public Int32 clear_event_id_3;
public Int32 clear_event_count_3;
public Int32 clear_event_id_4;
public Int32 clear_event_count_4;
public Int32 clear_event_id_5;
public Int32 clear_event_count_5;
public Int32 clear_event_id_6;
public Int32 clear_event_count_6;
public Int32 clear_event_id_7;
public Int32 clear_event_count_7;
/// <summary>
/// The eight clear_enemy pairs continue at 27–42 with the same layout: pair n sits at 27+2n and
/// 28+2n, so pair 7 is read from 41 and 42.
/// </summary>
public Int32 clear_enemy_id_0;
public Int32 clear_enemy_count_0;
public Int32 clear_enemy_id_1;
public Int32 clear_enemy_count_1;
public Int32 clear_enemy_id_2;
public Int32 clear_enemy_count_2;
public Int32 clear_enemy_id_3;
public Int32 clear_enemy_count_3;
public Int32 clear_enemy_id_4;
public Int32 clear_enemy_count_4;
public Int32 clear_enemy_id_5;
public Int32 clear_enemy_count_5;
public Int32 clear_enemy_id_6;
public Int32 clear_enemy_count_6;
public Int32 clear_enemy_id_7;
public Int32 clear_enemy_count_7;
public Int32 final_clear_type;
public Int32 final_clear_count;
public Int32 success_event_id;
public Int32 failed_event_id;
public Int32 max_gp;
public Int32 max_hunt_ticket;
public Int32 max_colosseum_ticket;
public Int32 direction;
public Int32 type;
public Int32 bg_id;
public Int32 flag;
/// <summary>
/// Every element goes through Convert.ToInt32. A null element becomes 0, and a number outside Int32
/// range throws OverflowException, which leaves the fields before it assigned and the rest
/// unchanged.
/// </summary>
public void Parse(object[] obj) {
mission_scenario_id = Convert.ToInt32(obj[0]);
move_hp = Convert.ToInt32(obj[1]);
move_exp = Convert.ToInt32(obj[2]);
move_gp_start = Convert.ToInt32(obj[3]);
move_gp_end = Convert.ToInt32(obj[4]);
move_retry_hp = Convert.ToInt32(obj[5]);
move_retry_exp = Convert.ToInt32(obj[6]);
move_retry_gp_start = Convert.ToInt32(obj[7]);
move_retry_gp_end = Convert.ToInt32(obj[8]);
floor = Convert.ToInt32(obj[9]);
step = Convert.ToInt32(obj[10]);
clear_event_id_0 = Convert.ToInt32(obj[11]);
clear_event_count_0 = Convert.ToInt32(obj[12]);
clear_event_id_1 = Convert.ToInt32(obj[13]);
clear_event_count_1 = Convert.ToInt32(obj[14]);
clear_event_id_2 = Convert.ToInt32(obj[15]);
clear_event_count_2 = Convert.ToInt32(obj[16]);
clear_event_id_3 = Convert.ToInt32(obj[17]);
clear_event_count_3 = Convert.ToInt32(obj[18]);
clear_event_id_4 = Convert.ToInt32(obj[19]);
clear_event_count_4 = Convert.ToInt32(obj[20]);
clear_event_id_5 = Convert.ToInt32(obj[21]);
clear_event_count_5 = Convert.ToInt32(obj[22]);
clear_event_id_6 = Convert.ToInt32(obj[23]);
clear_event_count_6 = Convert.ToInt32(obj[24]);
clear_event_id_7 = Convert.ToInt32(obj[25]);
clear_event_count_7 = Convert.ToInt32(obj[26]);
clear_enemy_id_0 = Convert.ToInt32(obj[27]);
clear_enemy_count_0 = Convert.ToInt32(obj[28]);
clear_enemy_id_1 = Convert.ToInt32(obj[29]);
clear_enemy_count_1 = Convert.ToInt32(obj[30]);
clear_enemy_id_2 = Convert.ToInt32(obj[31]);
clear_enemy_count_2 = Convert.ToInt32(obj[32]);
clear_enemy_id_3 = Convert.ToInt32(obj[33]);
clear_enemy_count_3 = Convert.ToInt32(obj[34]);
clear_enemy_id_4 = Convert.ToInt32(obj[35]);
clear_enemy_count_4 = Convert.ToInt32(obj[36]);
clear_enemy_id_5 = Convert.ToInt32(obj[37]);
clear_enemy_count_5 = Convert.ToInt32(obj[38]);
clear_enemy_id_6 = Convert.ToInt32(obj[39]);
clear_enemy_count_6 = Convert.ToInt32(obj[40]);
clear_enemy_id_7 = Convert.ToInt32(obj[41]);
clear_enemy_count_7 = Convert.ToInt32(obj[42]);
final_clear_type = Convert.ToInt32(obj[43]);
final_clear_count = Convert.ToInt32(obj[44]);
success_event_id = Convert.ToInt32(obj[45]);
failed_event_id = Convert.ToInt32(obj[46]);
max_gp = Convert.ToInt32(obj[47]);
max_hunt_ticket = Convert.ToInt32(obj[48]);
max_colosseum_ticket = Convert.ToInt32(obj[49]);
direction = Convert.ToInt32(obj[50]);
type = Convert.ToInt32(obj[51]);
bg_id = Convert.ToInt32(obj[52]);
// Index 53 is the last one read, so any extra trailing elements in obj are ignored.
flag = Convert.ToInt32(obj[53]);
}
}
}
