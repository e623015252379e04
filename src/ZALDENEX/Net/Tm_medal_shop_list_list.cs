/*
 * Copies one positional row of at least ten elements into typed fields. Indices 0–5 and 8–9 become
 * Int32 through Convert.ToInt32, and indices 6 and 7 become UInt64; a null element yields 0.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_medal_shop_list_list:IMsgPack{
public Int32 item_template_id;
public Int32 gain_type;
public Int32 gain_template_id;
public Int32 gain_value;
public Int32 medal;
public Int32 count;
public UInt64 start_time;
public UInt64 end_time;
public Int32 draw_flag;
public Int32 view_priority;
public void Parse(object[] obj) {
item_template_id = Convert.ToInt32(obj[0]);
gain_type = Convert.ToInt32(obj[1]);
gain_template_id = Convert.ToInt32(obj[2]);
gain_value = Convert.ToInt32(obj[3]);
medal = Convert.ToInt32(obj[4]);
count = Convert.ToInt32(obj[5]);
// Convert.ToUInt64 throws OverflowException on a negative value, so start_time and end_time must
// arrive as non-negative numbers.
start_time = Convert.ToUInt64(obj[6]);
end_time = Convert.ToUInt64(obj[7]);
draw_flag = Convert.ToInt32(obj[8]);
view_priority = Convert.ToInt32(obj[9]);
}
}
}
