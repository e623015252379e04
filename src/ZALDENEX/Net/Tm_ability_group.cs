using System;
namespace ZALDENEX.Net {
public class Tm_ability_group:IMsgPack {
public Tm_ability_group_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_ability_group_list>(obj);
}
}
/// <summary>
/// Which abilities belong to an ability group. Columns are read by position.
/// </summary>
public class Tm_ability_group_list:IMsgPack{
public Int32 ability_group_id;
public Int32 ability_template_id;
public void Parse(object[] obj) {
ability_group_id = Convert.ToInt32(obj[0]);
ability_template_id = Convert.ToInt32(obj[1]);
}
}
}
