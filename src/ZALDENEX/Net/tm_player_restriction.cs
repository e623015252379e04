/*
 * Turns restriction rows of five Int32 values at indices 0–4 into objects collected in
 * Tm_player_restriction.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_player_restriction:IMsgPack {
public Tm_player_restriction_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_player_restriction_list>(obj);
}
}
public class Tm_player_restriction_list:IMsgPack{
public Int32 restriction_id;
public Int32 restriction_level;
public Int32 dummy_0;
public Int32 dummy_1;
public Int32 dummy_2;
public void Parse(object[] obj) {
restriction_id = Convert.ToInt32(obj[0]);
restriction_level = Convert.ToInt32(obj[1]);
// Indices 2–4 are read into dummy_0 to dummy_2, so they must still be present and convertible, or
// Parse throws.
dummy_0 = Convert.ToInt32(obj[2]);
dummy_1 = Convert.ToInt32(obj[3]);
dummy_2 = Convert.ToInt32(obj[4]);
}
}
}
