/*
 * Turns treasure event rows into objects. Tm_mission_event_treasure.items is built by
 * MsgPackHelper.ParseArrayList, and Tm_mission_event_treasure_list.Parse reads fifteen Int32
 * values: an id, an index, exp, then four reward triples.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_event_treasure:IMsgPack {
public Tm_mission_event_treasure_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_event_treasure_list>(obj);
}
}
public class Tm_mission_event_treasure_list:IMsgPack{
public Int32 mission_treasure_id;
public Int32 treasure_index;
public Int32 exp;
public Int32 type_0;
public Int32 template_id_0;
public Int32 value_0;
public Int32 type_1;
public Int32 template_id_1;
public Int32 value_1;
public Int32 type_2;
public Int32 template_id_2;
public Int32 value_2;
public Int32 type_3;
public Int32 template_id_3;
public Int32 value_3;
public void Parse(object[] obj) {
mission_treasure_id = Convert.ToInt32(obj[0]);
treasure_index = Convert.ToInt32(obj[1]);
exp = Convert.ToInt32(obj[2]);
// Each reward triple is laid out as type, template_id, value, and triple n starts at index 3+3n.
// For example, triple 2 is read from 9, 10 and 11, and triple 3 ends at index 14.
type_0 = Convert.ToInt32(obj[3]);
template_id_0 = Convert.ToInt32(obj[4]);
value_0 = Convert.ToInt32(obj[5]);
type_1 = Convert.ToInt32(obj[6]);
template_id_1 = Convert.ToInt32(obj[7]);
value_1 = Convert.ToInt32(obj[8]);
type_2 = Convert.ToInt32(obj[9]);
template_id_2 = Convert.ToInt32(obj[10]);
value_2 = Convert.ToInt32(obj[11]);
type_3 = Convert.ToInt32(obj[12]);
template_id_3 = Convert.ToInt32(obj[13]);
value_3 = Convert.ToInt32(obj[14]);
}
}
}
