/*
 * Turns limit rows of three Int32 values (age_start, age_end and amount at indices 0–2) into
 * objects collected in Tm_purchase_limit.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_purchase_limit:IMsgPack {
public Tm_purchase_limit_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_purchase_limit_list>(obj);
}
}
public class Tm_purchase_limit_list:IMsgPack{
public Int32 age_start;
public Int32 age_end;
public Int32 amount;
public void Parse(object[] obj) {
// The age bounds are stored as given, and no ordering between them is checked.
age_start = Convert.ToInt32(obj[0]);
age_end = Convert.ToInt32(obj[1]);
amount = Convert.ToInt32(obj[2]);
}
}
}
