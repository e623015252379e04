/*
 * Tm_mission_datetime.items is built by MsgPackHelper.ParseArrayList for Tm_mission_datetime_list,
 * whose Parse ignores its input, so the elements hold no fields.
 */
namespace ZALDENEX.Net {
public class Tm_mission_datetime:IMsgPack {
public Tm_mission_datetime_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_datetime_list>(obj);
}
}
public class Tm_mission_datetime_list:IMsgPack{
public void Parse(object[] obj) {
}
}
}
