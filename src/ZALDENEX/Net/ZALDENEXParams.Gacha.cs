/*
 * Holds the row types for card reincarnation GP and point tables, the scrap reward table and the
 * serial-number tables. Each table pairs a container with a row class. The container's Parse fills
 * items from the payload through MsgPackHelper.ParseArrayList. The row class reads one positional
 * object array by fixed index. No lookup methods are defined here; the items arrays are exposed as
 * they were parsed.
 */
namespace ZALDENEX.Net
{
    using MeldavelMC.Unity.Net;
    using MiniJSON;
    using System;
    using System.Text;

    public class Tm_reincarnate_gp : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // items is replaced, not merged, each time Parse runs.
            items = MsgPackHelper.ParseArrayList<Tm_reincarnate_gp_list>(obj);
        }

        public Tm_reincarnate_gp_list[] items;
    }

    public class Tm_reincarnate_gp_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Five integer slots: base rarity and special at 0 and 1, sacrifice rarity and special
            // at 2 and 3, and gp at 4. The point table below uses the same first four slots, with
            // point in place of gp.
            base_rarity = Convert.ToInt32(obj[0]);
            base_special = Convert.ToInt32(obj[1]);
            sacrifice_rarity = Convert.ToInt32(obj[2]);
            sacrifice_special = Convert.ToInt32(obj[3]);
            gp = Convert.ToInt32(obj[4]);
        }

        public int base_rarity;
        public int base_special;
        public int sacrifice_rarity;
        public int sacrifice_special;
        public int gp;
    }

    public class Tm_reincarnate_levelup : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_reincarnate_levelup_list>(obj);
        }

        public Tm_reincarnate_levelup_list[] items;
    }

    public class Tm_reincarnate_levelup_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Four slots: rarity and special first, then point at obj[2] and gp at obj[3]. Unlike
            // the tables on either side of it, there is no base/sacrifice split.
            rarity = Convert.ToInt32(obj[0]);
            special = Convert.ToInt32(obj[1]);
            point = Convert.ToInt32(obj[2]);
            gp = Convert.ToInt32(obj[3]);
        }

        public int rarity;
        public int special;
        public int point;
        public int gp;
    }

    public class Tm_reincarnate_point : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_reincarnate_point_list>(obj);
        }

        public Tm_reincarnate_point_list[] items;
    }

    public class Tm_reincarnate_point_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            base_rarity = Convert.ToInt32(obj[0]);
            base_special = Convert.ToInt32(obj[1]);
            sacrifice_rarity = Convert.ToInt32(obj[2]);
            sacrifice_special = Convert.ToInt32(obj[3]);
            point = Convert.ToInt32(obj[4]);
        }

        public int base_rarity;
        public int base_special;
        public int sacrifice_rarity;
        public int sacrifice_special;
        public int point;
    }

    public class Tm_scrap : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_scrap_list>(obj);
        }

        public Tm_scrap_list[] items;
    }

    public class Tm_scrap_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            this.card_template_id = Convert.ToInt32(obj[0]);
            // Two reward groups of four slots each follow the card id. Group n reads type,
            // template id, value and count from obj[1 + 4n] to obj[4 + 4n], so group 1 spans
            // obj[5] to obj[8].
            reward_reincarnate_0_type = Convert.ToInt32(obj[1]);
            reward_reincarnate_0_template_id = Convert.ToInt32(obj[2]);
            reward_reincarnate_0_value = Convert.ToInt32(obj[3]);
            reward_reincarnate_0_count = Convert.ToInt32(obj[4]);
            reward_reincarnate_1_type = Convert.ToInt32(obj[5]);
            reward_reincarnate_1_template_id = Convert.ToInt32(obj[6]);
            reward_reincarnate_1_value = Convert.ToInt32(obj[7]);
            reward_reincarnate_1_count = Convert.ToInt32(obj[8]);
        }

        public int card_template_id;
        public int reward_reincarnate_0_type;
        public int reward_reincarnate_0_template_id;
        public int reward_reincarnate_0_value;
        public int reward_reincarnate_0_count;
        public int reward_reincarnate_1_type;
        public int reward_reincarnate_1_template_id;
        public int reward_reincarnate_1_value;
        public int reward_reincarnate_1_count;
    }

    public class Tm_serialnumber : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_serialnumber_list>(obj);
        }

        public Tm_serialnumber_list[] items;
    }

    public class Tm_serialnumber_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Only slot 0 is read, and any further slots in a record are ignored.
            this.serialnumber_template_id = Convert.ToInt32(obj[0]);
        }

        public int serialnumber_template_id;
    }

    public class Tm_serialnumber_text : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_serialnumber_text_list>(obj);
        }

        public Tm_serialnumber_text_list[] items;
    }

    public class Tm_serialnumber_text_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            this.serialnumber_template_id = Convert.ToInt32(obj[0]);
            // campaign is decoded from a UTF-8 byte array. A slot of any other type becomes null
            // through the as cast and makes GetString throw ArgumentNullException.
            campaign = Encoding.UTF8.GetString(obj[1] as byte[]);
        }

        public int serialnumber_template_id;
        public string campaign;
    }
}
