/*
 * Turns rows of two Int32 values (event_id at index 0 and template_id at index 1) into objects
 * collected in Tm_mission_event_char_reward.items.
 */
using System;
namespace ZALDENEX.Net {
public class Tm_mission_event_char_reward:IMsgPack {
public Tm_mission_event_char_reward_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_mission_event_char_reward_list>(obj);
}
}
public class Tm_mission_event_char_reward_list:IMsgPack{
public Int32 event_id;
public Int32 template_id;
public void Parse(object[] obj) {
event_id = Convert.ToInt32(obj[0]);
template_id = Convert.ToInt32(obj[1]);
}
}
}
