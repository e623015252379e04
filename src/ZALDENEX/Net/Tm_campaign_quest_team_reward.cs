using System;
namespace ZALDENEX.Net {
public class Tm_campaign_quest_team_reward:IMsgPack {
public Tm_campaign_quest_team_reward_list[] items;
public void Parse(object[] obj) {
items = MsgPackHelper.ParseArrayList<Tm_campaign_quest_team_reward_list>(obj);
}
}
/// <summary>
/// Team reward of a campaign quest by rank (CampaignDefine.ERank). Columns are read by position.
/// </summary>
public class Tm_campaign_quest_team_reward_list:IMsgPack{
public Int32 campaign_template_id;
public Int32 campaign_quest_id;
public Int32 rank;
public Int32 type;
public Int32 template_id;
public Int32 value;
public void Parse(object[] obj) {
campaign_template_id = Convert.ToInt32(obj[0]);
campaign_quest_id = Convert.ToInt32(obj[1]);
rank = Convert.ToInt32(obj[2]);
type = Convert.ToInt32(obj[3]);
template_id = Convert.ToInt32(obj[4]);
value = Convert.ToInt32(obj[5]);
}
}
}
