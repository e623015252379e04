using System;
namespace ZALDENEX.Net {
public class Tm_campaign_hunt:IMsgPack {
public Tm_campaign_hunt_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_hunt_list>(obj);
}
}
/// <summary>
/// Hunt condition of a campaign quest. Columns are read by position.
/// </summary>
public class Tm_campaign_hunt_list:IMsgPack{
public Int32 campaign_quest_id;
public Int32 hunt_template_id;
public Int32 count_zombie;
public void Parse(object[] obj) {
campaign_quest_id = Convert.ToInt32(obj[0]);
hunt_template_id = Convert.ToInt32(obj[1]);
count_zombie = Convert.ToInt32(obj[2]);
}
}
}
