/*
 * Card table: Tm_card_list rows, filled by MsgPackHelper.ParseArrayList.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_card:IMsgPack {
public Tm_card_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_card_list>(obj);
}
}
}
