/*
 * Turns word rows into objects, each holding a UTF-8 string and an Int32 flag.
 */
using System;
using System.Text;
namespace ZALDENEX.Net {
public class Tm_ngword_text:IMsgPack {
public Tm_ngword_text_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_ngword_text_list>(obj);
}
}
public class Tm_ngword_text_list:IMsgPack{
public String ng_word;
public Int32 is_word_check;
public void Parse(object[] obj) {
// Here the string comes first: index 0 must be a byte[], or the null from the cast makes GetString
// throw ArgumentNullException.
ng_word = Encoding.UTF8.GetString(obj[0] as byte[]);
is_word_check = Convert.ToInt32(obj[1]);
}
}
}
