using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_campaign_mission_name:IMsgPack {
public Tm_campaign_mission_name_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_mission_name_list>(obj);
}
}
/// <summary>
/// Campaign mission name, stored as UTF-8 bytes. Columns are read by position.
/// </summary>
public class Tm_campaign_mission_name_list:IMsgPack{
public Int32 campaign_mission_id;
public String name;
public void Parse(object[] obj) {
campaign_mission_id = Convert.ToInt32(obj[0]);
name = Encoding.UTF8.GetString(obj[1] as byte[]);
}
}
}
