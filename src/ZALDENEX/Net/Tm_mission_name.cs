/*
 * Turns mission name rows into objects: an Int32 template id from index 0 and a name decoded from
 * UTF-8 bytes at index 1.
 */
using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_mission_name:IMsgPack {
public Tm_mission_name_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_name_list>(obj);
}
}
public class Tm_mission_name_list:IMsgPack{
public Int32 mission_template_id;
public String name;
public void Parse(object[] obj) {
mission_template_id = Convert.ToInt32(obj[0]);
// A non-byte[] element at index 1 makes the cast yield null, and GetString then throws
// ArgumentNullException.
name = Encoding.UTF8.GetString(obj[1] as byte[]);
}
}
}
