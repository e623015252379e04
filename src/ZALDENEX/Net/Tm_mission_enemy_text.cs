/*
 * Turns enemy name rows into objects; each row takes an Int32 id from index 0 and decodes index 1
 * from UTF-8 bytes into name.
 */
using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_mission_enemy_text:IMsgPack {
public Tm_mission_enemy_text_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_enemy_text_list>(obj);
}
}
public class Tm_mission_enemy_text_list:IMsgPack{
public Int32 mission_enemy_id;
public String name;
public void Parse(object[] obj) {
mission_enemy_id = Convert.ToInt32(obj[0]);
// The as-cast gives null when index 1 is not a byte[], and GetString then throws
// ArgumentNullException, so the name must arrive as raw bytes.
name = Encoding.UTF8.GetString(obj[1] as byte[]);
}
}
}
