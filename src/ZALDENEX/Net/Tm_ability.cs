using System;
namespace ZALDENEX.Net {
public class Tm_ability:IMsgPack {
public Tm_ability_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_ability_list>(obj);
}
}
/// <summary>
/// Ability rows: type is the battle event type; buf_* are the stat changes of a buff. Columns are read by position.
/// </summary>
public class Tm_ability_list:IMsgPack{
public Int32 ability_template_id;
public Int32 type;
public Int32 effect_id_1;
public Int32 effect_id_2;
public Int32 atk_effect_id;
public Int32 def_effect_id;
public Int32 buf_atk;
public Int32 buf_def;
public Int32 buf_spd;
public Int32 buf_int;
public void Parse(object[] obj) {
ability_template_id = Convert.ToInt32(obj[0]);
type = Convert.ToInt32(obj[1]);
effect_id_1 = Convert.ToInt32(obj[2]);
effect_id_2 = Convert.ToInt32(obj[3]);
atk_effect_id = Convert.ToInt32(obj[4]);
def_effect_id = Convert.ToInt32(obj[5]);
buf_atk = Convert.ToInt32(obj[6]);
buf_def = Convert.ToInt32(obj[7]);
buf_spd = Convert.ToInt32(obj[8]);
buf_int = Convert.ToInt32(obj[9]);
}
}
}
