/*
 * Turns enemy rows into typed objects. Tm_mission_enemy.items comes from
 * MsgPackHelper.ParseArrayList for Tm_mission_enemy_list, whose Parse maps indices 0–8 of a
 * positional array onto its nine Int32 fields in declaration order.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_enemy:IMsgPack {
public Tm_mission_enemy_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_enemy_list>(obj);
}
}
public class Tm_mission_enemy_list:IMsgPack{
public Int32 mission_enemy_id;
public Int32 face;
public Int32 silhouette;
public Int32 exp;
public Int32 exp_sp;
public Int32 gp;
public Int32 gp_sp;
public Int32 skip_disable;
public Int32 reward_battle_id;
/// <summary>
/// A row with fewer than nine elements throws IndexOutOfRangeException after the earlier fields are
/// set.
/// </summary>
public void Parse(object[] obj) {
mission_enemy_id = Convert.ToInt32(obj[0]);
face = Convert.ToInt32(obj[1]);
silhouette = Convert.ToInt32(obj[2]);
exp = Convert.ToInt32(obj[3]);
exp_sp = Convert.ToInt32(obj[4]);
gp = Convert.ToInt32(obj[5]);
gp_sp = Convert.ToInt32(obj[6]);
skip_disable = Convert.ToInt32(obj[7]);
reward_battle_id = Convert.ToInt32(obj[8]);
}
}
}
