using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_campaign_quest_text:IMsgPack {
public Tm_campaign_quest_text_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_quest_text_list>(obj);
}
}
/// <summary>
/// Campaign quest title and summary, stored as UTF-8 bytes. Columns are read by position.
/// </summary>
public class Tm_campaign_quest_text_list:IMsgPack{
public Int32 campaign_quest_id;
public String title;
public String summary;
public void Parse(object[] obj) {
campaign_quest_id = Convert.ToInt32(obj[0]);
title = Encoding.UTF8.GetString(obj[1] as byte[]);
summary = Encoding.UTF8.GetString(obj[2] as byte[]);
}
}
}
