/*
 * Parses a server campaign table: Parse passes the unpacked rows to MsgPackHelper.ParseArrayList
 * to fill items with Tm_campaign_list entries, each of which reads its four columns by position.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_campaign:IMsgPack {
public Tm_campaign_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_list>(obj);
}
}
/// <summary>
/// A campaign; type is CampaignDefine.EType. Columns are read by position.
/// </summary>
public class Tm_campaign_list:IMsgPack{
public Int32 campaign_template_id;
public Int32 type;
public UInt64 start_datetime;
public UInt64 end_datetime;
public void Parse(object[] obj) {
campaign_template_id = Convert.ToInt32(obj[0]);
type = Convert.ToInt32(obj[1]);
// Convert.ToUInt64 throws OverflowException for a negative value.
start_datetime = Convert.ToUInt64(obj[2]);
end_datetime = Convert.ToUInt64(obj[3]);
}
}
}
