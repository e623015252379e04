using System;
namespace ZALDENEX.Net {
public class Tm_campaign_mission:IMsgPack {
public Tm_campaign_mission_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_mission_list>(obj);
}
}
/// <summary>
/// Mission of a campaign quest; floor and step give the goal room. Columns are read by position.
/// </summary>
public class Tm_campaign_mission_list:IMsgPack{
public Int32 campaign_quest_id;
public Int32 campaign_mission_id;
public Int32 move_hp;
public Int32 floor;
public Int32 step;
public void Parse(object[] obj) {
campaign_quest_id = Convert.ToInt32(obj[0]);
campaign_mission_id = Convert.ToInt32(obj[1]);
move_hp = Convert.ToInt32(obj[2]);
floor = Convert.ToInt32(obj[3]);
step = Convert.ToInt32(obj[4]);
}
}
}
