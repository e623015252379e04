using System;
namespace ZALDENEX.Net {
public class Tm_campaign_mission_floor:IMsgPack {
public Tm_campaign_mission_floor_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_mission_floor_list>(obj);
}
}
/// <summary>
/// Events of a range of floors of a campaign mission (both ends included). Columns are read by position.
/// </summary>
public class Tm_campaign_mission_floor_list:IMsgPack{
public Int32 campaign_mission_id;
public Int32 floor_start;
public Int32 floor_end;
public Int32 event_battle_id;
public Int32 event_treasure_id;
public Int32 event_other_id;
public Int32 type;
public void Parse(object[] obj) {
campaign_mission_id = Convert.ToInt32(obj[0]);
floor_start = Convert.ToInt32(obj[1]);
floor_end = Convert.ToInt32(obj[2]);
event_battle_id = Convert.ToInt32(obj[3]);
event_treasure_id = Convert.ToInt32(obj[4]);
event_other_id = Convert.ToInt32(obj[5]);
type = Convert.ToInt32(obj[6]);
}
}
}
