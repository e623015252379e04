/*
 * Turns reward rows into objects. Tm_mission_reward_debri.items comes from
 * MsgPackHelper.ParseArrayList, and Tm_mission_reward_debri_list.Parse reads eight Int32 values.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_reward_debri:IMsgPack {
public Tm_mission_reward_debri_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_reward_debri_list>(obj);
}
}
public class Tm_mission_reward_debri_list:IMsgPack{
public Int32 rank;
public Int32 index;
public Int32 hp;
public Int32 face;
public Int32 exp;
public Int32 type;
public Int32 template_id;
public Int32 value;
/// <summary>
/// Indices 0–7 map to the fields in declaration order; a shorter row throws
/// IndexOutOfRangeException part-way through.
/// </summary>
public void Parse(object[] obj) {
rank = Convert.ToInt32(obj[0]);
index = Convert.ToInt32(obj[1]);
hp = Convert.ToInt32(obj[2]);
face = Convert.ToInt32(obj[3]);
exp = Convert.ToInt32(obj[4]);
type = Convert.ToInt32(obj[5]);
template_id = Convert.ToInt32(obj[6]);
value = Convert.ToInt32(obj[7]);
}
}
}
