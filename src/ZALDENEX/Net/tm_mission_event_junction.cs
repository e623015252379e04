/*
 * Turns junction rows into objects. Tm_mission_event_junction_list.Parse reads four Int32 values
 * from indices 0–3 in declaration order.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_event_junction:IMsgPack {
public Tm_mission_event_junction_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_event_junction_list>(obj);
}
}
public class Tm_mission_event_junction_list:IMsgPack{
public Int32 mission_scenario_id;
public Int32 floor;
public Int32 position;
public Int32 event_type;
public void Parse(object[] obj) {
// Scenario id, floor and position come first, with event_type last at index 3; Parse does not
// check for duplicate rows.
mission_scenario_id = Convert.ToInt32(obj[0]);
floor = Convert.ToInt32(obj[1]);
position = Convert.ToInt32(obj[2]);
event_type = Convert.ToInt32(obj[3]);
}
}
}
