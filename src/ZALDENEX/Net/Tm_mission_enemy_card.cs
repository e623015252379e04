/*
 * Turns enemy card rows into typed objects. Tm_mission_enemy_card.items is built by
 * MsgPackHelper.ParseArrayList for Tm_mission_enemy_card_list, whose Parse reads fourteen Int32
 * values from indices 0–13 in declaration order.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_enemy_card:IMsgPack {
public Tm_mission_enemy_card_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_enemy_card_list>(obj);
}
}
public class Tm_mission_enemy_card_list:IMsgPack{
public Int32 mission_enemy_id;
public Int32 card_index;
public Int32 card_template_id;
public Int32 type;
public Int32 level;
public Int32 ext_hp;
public Int32 ext_mp;
public Int32 ext_atk;
public Int32 ext_def;
public Int32 ext_spd;
public Int32 ext_int;
public Int32 ability_0;
public Int32 ability_1;
public Int32 ability_2;
public void Parse(object[] obj) {
mission_enemy_id = Convert.ToInt32(obj[0]);
card_index = Convert.ToInt32(obj[1]);
card_template_id = Convert.ToInt32(obj[2]);
type = Convert.ToInt32(obj[3]);
level = Convert.ToInt32(obj[4]);
// The six ext_ values sit together at indices 5–10 in the order hp, mp, atk, def, spd, int. The
// three ability slots follow at 11–13, with ability_n read from index 11+n.
ext_hp = Convert.ToInt32(obj[5]);
ext_mp = Convert.ToInt32(obj[6]);
ext_atk = Convert.ToInt32(obj[7]);
ext_def = Convert.ToInt32(obj[8]);
ext_spd = Convert.ToInt32(obj[9]);
ext_int = Convert.ToInt32(obj[10]);
ability_0 = Convert.ToInt32(obj[11]);
ability_1 = Convert.ToInt32(obj[12]);
ability_2 = Convert.ToInt32(obj[13]);
}
}
}
