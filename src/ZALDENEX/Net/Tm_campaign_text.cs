using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_campaign_text:IMsgPack {
public Tm_campaign_text_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_text_list>(obj);
}
}
/// <summary>
/// Campaign title and the event ids shown at its start, middle and end. Columns are read by position.
/// </summary>
public class Tm_campaign_text_list:IMsgPack{
public Int32 campaign_template_id;
public String title;
public Int32 event_id_0;
public Int32 event_id_1;
public Int32 event_id_2;
public void Parse(object[] obj) {
campaign_template_id = Convert.ToInt32(obj[0]);
title = Encoding.UTF8.GetString(obj[1] as byte[]);
event_id_0 = Convert.ToInt32(obj[2]);
event_id_1 = Convert.ToInt32(obj[3]);
event_id_2 = Convert.ToInt32(obj[4]);
}
}
}
