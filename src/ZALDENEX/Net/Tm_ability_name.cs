using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_ability_name:IMsgPack {
public Tm_ability_name_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_ability_name_list>(obj);
}
}
/// <summary>
/// Ability name and description, stored as UTF-8 bytes. Columns are read by position.
/// </summary>
public class Tm_ability_name_list:IMsgPack{
public Int32 ability_template_id;
public String name;
public String description;
public void Parse(object[] obj) {
ability_template_id = Convert.ToInt32(obj[0]);
name = Encoding.UTF8.GetString(obj[1] as byte[]);
description = Encoding.UTF8.GetString(obj[2] as byte[]);
}
}
}
