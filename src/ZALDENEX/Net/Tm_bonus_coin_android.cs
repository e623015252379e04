using System;
namespace ZALDENEX.Net {
public class Tm_bonus_coin_android:IMsgPack {
public Tm_bonus_coin_android_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_bonus_coin_android_list>(obj);
}
}
/// <summary>
/// Extra coins per Google Play product during a bonus coin event. Columns are read by position.
/// </summary>
public class Tm_bonus_coin_android_list:IMsgPack{
public Int32 bonus_coin_event_template_id;
public Int32 item_template_id;
public Int32 bonus_coin;
public void Parse(object[] obj) {
bonus_coin_event_template_id = Convert.ToInt32(obj[0]);
item_template_id = Convert.ToInt32(obj[1]);
bonus_coin = Convert.ToInt32(obj[2]);
}
}
}
