using System;
namespace ZALDENEX.Net {
public class Tm_bonus_item:IMsgPack {
public Tm_bonus_item_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_bonus_item_list>(obj);
}
}
/// <summary>
/// One step of a bonus item event; purchase is the total needed, present_type 0 hides the step. Columns are read by position.
/// </summary>
public class Tm_bonus_item_list:IMsgPack{
public Int32 bonus_item_event_template_id;
public Int32 bonus_index;
public Int32 purchase;
public Int32 present_type;
public Int32 present_template_id;
public Int32 present_value;
public void Parse(object[] obj) {
bonus_item_event_template_id = Convert.ToInt32(obj[0]);
bonus_index = Convert.ToInt32(obj[1]);
purchase = Convert.ToInt32(obj[2]);
present_type = Convert.ToInt32(obj[3]);
present_template_id = Convert.ToInt32(obj[4]);
present_value = Convert.ToInt32(obj[5]);
}
}
}
