using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_android_shop_list:IMsgPack {
public Tm_android_shop_list_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_android_shop_list_list>(obj);
}
}
/// <summary>
/// Coin products sold through Google Play; android_id is the store product id. Columns are read by position.
/// </summary>
public class Tm_android_shop_list_list:IMsgPack{
public Int32 item_template_id;
public String android_id;
public Int32 coin;
public Int32 price;
public Int32 draw_flag;
public Int32 view_priority;
public void Parse(object[] obj) {
item_template_id = Convert.ToInt32(obj[0]);
android_id = Encoding.UTF8.GetString(obj[1] as byte[]);
coin = Convert.ToInt32(obj[2]);
price = Convert.ToInt32(obj[3]);
draw_flag = Convert.ToInt32(obj[4]);
view_priority = Convert.ToInt32(obj[5]);
}
}
}
