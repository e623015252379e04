/*
 * Turns rows into Tm_mission_event_other_list objects of four Int32 values read from indices 0–3.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_event_other:IMsgPack {
public Tm_mission_event_other_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_event_other_list>(obj);
}
}
public class Tm_mission_event_other_list:IMsgPack{
public Int32 mission_other_id;
public Int32 other_index;
public Int32 event_type;
public Int32 event_value;
public void Parse(object[] obj) {
// A row with fewer than four elements throws IndexOutOfRangeException after the earlier fields are
// set.
mission_other_id = Convert.ToInt32(obj[0]);
other_index = Convert.ToInt32(obj[1]);
event_type = Convert.ToInt32(obj[2]);
event_value = Convert.ToInt32(obj[3]);
}
}
}
