/*
 * Turns battle reward rows into objects. Tm_mission_reward_battle_list.Parse reads eleven Int32
 * values: reward_battle_id, index, then three reward triples.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_reward_battle:IMsgPack {
public Tm_mission_reward_battle_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_reward_battle_list>(obj);
}
}
public class Tm_mission_reward_battle_list:IMsgPack{
public Int32 reward_battle_id;
public Int32 index;
public Int32 type_0;
public Int32 template_id_0;
public Int32 value_0;
public Int32 type_1;
public Int32 template_id_1;
public Int32 value_1;
public Int32 type_2;
public Int32 template_id_2;
public Int32 value_2;
public void Parse(object[] obj) {
reward_battle_id = Convert.ToInt32(obj[0]);
index = Convert.ToInt32(obj[1]);
// Triple n is laid out as type, template_id, value starting at index 2+3n. For example, triple 1
// is read from 5, 6 and 7, and triple 2 ends at index 10.
type_0 = Convert.ToInt32(obj[2]);
template_id_0 = Convert.ToInt32(obj[3]);
value_0 = Convert.ToInt32(obj[4]);
type_1 = Convert.ToInt32(obj[5]);
template_id_1 = Convert.ToInt32(obj[6]);
value_1 = Convert.ToInt32(obj[7]);
type_2 = Convert.ToInt32(obj[8]);
template_id_2 = Convert.ToInt32(obj[9]);
value_2 = Convert.ToInt32(obj[10]);
}
}
}
