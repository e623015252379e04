/*
 * Turns level rows of five Int32 values at indices 0–4 into objects collected in
 * Tm_player_levelup.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_player_levelup:IMsgPack {
public Tm_player_levelup_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_player_levelup_list>(obj);
}
}
public class Tm_player_levelup_list:IMsgPack{
public Int32 level;
public Int32 exp;
public Int32 total_exp;
public Int32 add_friend;
public Int32 add_card;
public void Parse(object[] obj) {
level = Convert.ToInt32(obj[0]);
exp = Convert.ToInt32(obj[1]);
// total_exp is taken from the row as is; nothing here computes it from exp.
total_exp = Convert.ToInt32(obj[2]);
add_friend = Convert.ToInt32(obj[3]);
add_card = Convert.ToInt32(obj[4]);
}
}
}
