/*
 * Turns rows of three Int32 values (level, fame and total_fame at indices 0–2) into objects
 * collected in Tm_player_fameup.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_player_fameup:IMsgPack {
public Tm_player_fameup_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_player_fameup_list>(obj);
}
}
public class Tm_player_fameup_list:IMsgPack{
public Int32 level;
public Int32 fame;
public Int32 total_fame;
public void Parse(object[] obj) {
level = Convert.ToInt32(obj[0]);
fame = Convert.ToInt32(obj[1]);
// total_fame is stored as sent; it is not summed from fame values.
total_fame = Convert.ToInt32(obj[2]);
}
}
}
