/*
 * Tm_quest_datetime.items is built by MsgPackHelper.ParseArrayList for Tm_quest_datetime_list,
 * whose Parse reads nothing from its row, so the elements carry no data.
 */
namespace ZALDENEX.Net {
public class Tm_quest_datetime:IMsgPack {
public Tm_quest_datetime_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_quest_datetime_list>(obj);
}
}
public class Tm_quest_datetime_list:IMsgPack{
public void Parse(object[] obj) {
}
}
}
