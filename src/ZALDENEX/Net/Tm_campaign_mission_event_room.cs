/*
 * Decodes the campaign mission room table. The outer type fills items through
 * MsgPackHelper.ParseArrayList of the row type, and each row's Parse copies thirteen integer
 * columns in a fixed order.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_campaign_mission_event_room:IMsgPack {
public Tm_campaign_mission_event_room_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_mission_event_room_list>(obj);
}
}
/// <summary>
/// One room of a campaign mission floor; no_weak 0 marks a weak room. Columns are read by position.
/// </summary>
public class Tm_campaign_mission_event_room_list:IMsgPack{
public Int32 campaign_mission_id;
public Int32 floor;
public Int32 room_index;
public Int32 position;
public Int32 door;
public Int32 event_type;
public Int32 event_id;
public Int32 enemy_id;
public Int32 after_event_occur;
public Int32 after_event_id;
public Int32 bg_id;
public Int32 no_weak;
public Int32 indispensable;
/// <summary>
/// Indexes 0 to 12 must match the server's column order. A row with fewer than 13 entries throws
/// IndexOutOfRangeException, and Convert.ToInt32 turns a null entry into 0.
/// </summary>
public void Parse(object[] obj) {
campaign_mission_id = Convert.ToInt32(obj[0]);
floor = Convert.ToInt32(obj[1]);
room_index = Convert.ToInt32(obj[2]);
position = Convert.ToInt32(obj[3]);
door = Convert.ToInt32(obj[4]);
event_type = Convert.ToInt32(obj[5]);
event_id = Convert.ToInt32(obj[6]);
enemy_id = Convert.ToInt32(obj[7]);
after_event_occur = Convert.ToInt32(obj[8]);
after_event_id = Convert.ToInt32(obj[9]);
bg_id = Convert.ToInt32(obj[10]);
no_weak = Convert.ToInt32(obj[11]);
indispensable = Convert.ToInt32(obj[12]);
}
}
}
