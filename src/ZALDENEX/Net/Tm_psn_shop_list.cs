/*
 * Turns shop rows into objects. Tm_psn_shop_list_list.Parse reads ten elements: Int32 values, one
 * UTF-8 string at index 1 and two UInt64 times at indices 4 and 5.
 */
using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_psn_shop_list:IMsgPack {
public Tm_psn_shop_list_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_psn_shop_list_list>(obj);
}
}
public class Tm_psn_shop_list_list:IMsgPack{
public Int32 item_template_id;
public String entitlement_id;
public Int32 coin_0;
public Int32 coin_1;
public UInt64 start_time;
public UInt64 end_time;
public Int32 draw_flag;
public Int32 new_arrived;
public Int32 sale_flag;
public Int32 view_priority;
public void Parse(object[] obj) {
item_template_id = Convert.ToInt32(obj[0]);
// entitlement_id must arrive as a byte[]; a string or null makes the cast yield null, and
// GetString then throws.
entitlement_id = Encoding.UTF8.GetString(obj[1] as byte[]);
coin_0 = Convert.ToInt32(obj[2]);
coin_1 = Convert.ToInt32(obj[3]);
// Convert.ToUInt64 throws OverflowException on a negative element, and a null element yields 0.
start_time = Convert.ToUInt64(obj[4]);
end_time = Convert.ToUInt64(obj[5]);
draw_flag = Convert.ToInt32(obj[6]);
new_arrived = Convert.ToInt32(obj[7]);
sale_flag = Convert.ToInt32(obj[8]);
view_priority = Convert.ToInt32(obj[9]);
}
}
}
