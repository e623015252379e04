/*
 * Turns rows holding one Int32 otherapp_template_id, read from index 0, into objects collected in
 * Tm_otherapp_serialnumber.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_otherapp_serialnumber:IMsgPack {
public Tm_otherapp_serialnumber_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_otherapp_serialnumber_list>(obj);
}
}
public class Tm_otherapp_serialnumber_list:IMsgPack{
public Int32 otherapp_template_id;
public void Parse(object[] obj) {
otherapp_template_id = Convert.ToInt32(obj[0]);
}
}
}
