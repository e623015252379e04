using System;
namespace ZALDENEX.Net {
public class Tm_bonus_item_event:IMsgPack {
public Tm_bonus_item_event_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_bonus_item_event_list>(obj);
}
}
/// <summary>
/// A bonus item event: items given by the total purchase during its period. Columns are read by position.
/// </summary>
public class Tm_bonus_item_event_list:IMsgPack{
public Int32 bonus_item_event_template_id;
public UInt64 start_datetime;
public UInt64 end_datetime;
public void Parse(object[] obj) {
bonus_item_event_template_id = Convert.ToInt32(obj[0]);
start_datetime = Convert.ToUInt64(obj[1]);
end_datetime = Convert.ToUInt64(obj[2]);
}
}
}
