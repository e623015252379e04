/*
 * Turns text rows into objects: an Int32 id from index 0, then title and message decoded from
 * UTF-8 bytes.
 */
using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_present_text:IMsgPack {
public Tm_present_text_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_present_text_list>(obj);
}
}
public class Tm_present_text_list:IMsgPack{
public Int32 present_text_id;
public String title;
public String message;
public void Parse(object[] obj) {
present_text_id = Convert.ToInt32(obj[0]);
// Both index 1 and index 2 must be byte[]; either one being anything else throws
// ArgumentNullException from GetString.
title = Encoding.UTF8.GetString(obj[1] as byte[]);
message = Encoding.UTF8.GetString(obj[2] as byte[]);
}
}
}
