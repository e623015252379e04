/*
 * Turns event battle rows into objects. Tm_mission_event_battle.items comes from
 * MsgPackHelper.ParseArrayList, and Tm_mission_event_battle_list.Parse reads five Int32 values
 * from indices 0–4 in declaration order.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_event_battle:IMsgPack {
public Tm_mission_event_battle_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_event_battle_list>(obj);
}
}
public class Tm_mission_event_battle_list:IMsgPack{
public Int32 mission_battle_id;
public Int32 battle_index;
public Int32 enemy_id;
public Int32 event_occur;
public Int32 event_id;
public void Parse(object[] obj) {
mission_battle_id = Convert.ToInt32(obj[0]);
battle_index = Convert.ToInt32(obj[1]);
enemy_id = Convert.ToInt32(obj[2]);
event_occur = Convert.ToInt32(obj[3]);
event_id = Convert.ToInt32(obj[4]);
}
}
}
