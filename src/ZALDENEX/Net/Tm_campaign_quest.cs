using System;
namespace ZALDENEX.Net {
public class Tm_campaign_quest:IMsgPack {
public Tm_campaign_quest_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_quest_list>(obj);
}
}
/// <summary>
/// A quest of a campaign; activity_log_type picks the log message. Columns are read by position.
/// </summary>
public class Tm_campaign_quest_list:IMsgPack{
public Int32 campaign_quest_id;
public Int32 campaign_template_id;
public Int32 type;
public Int32 number;
public Int32 activity_log_type;
public void Parse(object[] obj) {
campaign_quest_id = Convert.ToInt32(obj[0]);
campaign_template_id = Convert.ToInt32(obj[1]);
type = Convert.ToInt32(obj[2]);
number = Convert.ToInt32(obj[3]);
activity_log_type = Convert.ToInt32(obj[4]);
}
}
}
