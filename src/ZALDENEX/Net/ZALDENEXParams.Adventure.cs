/*
 * Defines the table rows for quest hunt conditions, hunt-to-card links, quest reward lots, quest
 * texts and recent texts, each read from a MessagePack payload. Every table uses the same
 * two-class pattern. A container class's Parse hands the whole payload to
 * MsgPackHelper.ParseArrayList to fill items. A row class's Parse reads one positional object
 * array into public fields. Fields are bound by index, so the slot order must match the server's
 * column order, and inserting a column shifts every index after it. Integer slots go through
 * Convert.ToInt32, and text slots arrive as UTF-8 byte arrays.
 */
namespace ZALDENEX.Net
{
    using MeldavelMC.Unity.Net;
    using MiniJSON;
    using System;
    using System.Text;
    using UnityEngine;

    public class Tm_quest_hunt : IMsgPack
    {
        /// <summary>
        /// The whole payload, not one record, goes to the helper, and items is replaced rather than
        /// appended to on each call.
        /// </summary>
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_quest_hunt_list>(obj);
        }

        public Tm_quest_hunt_list[] items;
    }

    public class Tm_quest_hunt_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Slots 0 to 18 are read in a fixed order. A record shorter than 19 entries throws
            // IndexOutOfRangeException at the first missing slot, after the earlier fields have
            // already been set. Convert.ToInt32 turns a null slot into 0 and throws
            // OverflowException for a number outside the int range, such as 3000000000.
            this.hunt_seanario_id = Convert.ToInt32(obj[0]);
            hunt_template_id = Convert.ToInt32(obj[1]);
            count_damage = Convert.ToInt32(obj[2]);
            count_missshot = Convert.ToInt32(obj[3]);
            count_zombie = Convert.ToInt32(obj[4]);
            count_gimmick = Convert.ToInt32(obj[5]);
            // The silhouette slots come in pairs, with an id at an even index followed by its
            // count, so silhouette_1 is obj[8] and count_silhouette_1 is obj[9].
            silhouette_0 = Convert.ToInt32(obj[6]);
            count_silhouette_0 = Convert.ToInt32(obj[7]);
            silhouette_1 = Convert.ToInt32(obj[8]);
            count_silhouette_1 = Convert.ToInt32(obj[9]);
            silhouette_2 = Convert.ToInt32(obj[10]);
            count_silhouette_2 = Convert.ToInt32(obj[11]);
            // Card, rarity and attribute follow the same value-then-count pairing in slots 12 to
            // 17, and one_time is the last slot, obj[18].
            card_template_id = Convert.ToInt32(obj[12]);
            count_card = Convert.ToInt32(obj[13]);
            card_rarity = Convert.ToInt32(obj[14]);
            count_rarity = Convert.ToInt32(obj[15]);
            card_attribute = Convert.ToInt32(obj[16]);
            count_attribute = Convert.ToInt32(obj[17]);
            one_time = Convert.ToInt32(obj[18]);
        }

        public int hunt_seanario_id;
        public int hunt_template_id;
        public int count_damage;
        public int count_missshot;
        public int count_zombie;
        public int count_gimmick;
        public int silhouette_0;
        public int count_silhouette_0;
        public int silhouette_1;
        public int count_silhouette_1;
        public int silhouette_2;
        public int count_silhouette_2;
        public int card_template_id;
        public int count_card;
        public int card_rarity;
        public int count_rarity;
        public int card_attribute;
        public int count_attribute;
        public int one_time;
    }

    public class Tm_quest_hunt_card : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_quest_hunt_card_list>(obj);
        }

        public Tm_quest_hunt_card_list[] items;
    }

    public class Tm_quest_hunt_card_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Three integer slots, read by index 0, 1 and 2.
            this.quest_template_id = Convert.ToInt32(obj[0]);
            hunt_template_id = Convert.ToInt32(obj[1]);
            card_template_id = Convert.ToInt32(obj[2]);
        }

        public int quest_template_id;
        public int hunt_template_id;
        public int card_template_id;
    }

    public class Tm_quest_reward_lot : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_quest_reward_lot_list>(obj);
        }

        public Tm_quest_reward_lot_list[] items;
    }

    public class Tm_quest_reward_lot_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Slots 4 to 12 hold three reward entries of type, template id and value, so entry n
            // starts at obj[4 + 3n]. For example, entry 2 reads obj[10], obj[11] and obj[12].
            // is_lucky is kept as the int that was sent, not turned into a bool.
            this.quest_reward_lot_template_id = Convert.ToInt32(obj[0]);
            reward_lot_index = Convert.ToInt32(obj[1]);
            reward_lot_name_index = Convert.ToInt32(obj[2]);
            is_lucky = Convert.ToInt32(obj[3]);
            type_0 = Convert.ToInt32(obj[4]);
            template_id_0 = Convert.ToInt32(obj[5]);
            value_0 = Convert.ToInt32(obj[6]);
            type_1 = Convert.ToInt32(obj[7]);
            template_id_1 = Convert.ToInt32(obj[8]);
            value_1 = Convert.ToInt32(obj[9]);
            type_2 = Convert.ToInt32(obj[10]);
            template_id_2 = Convert.ToInt32(obj[11]);
            value_2 = Convert.ToInt32(obj[12]);
        }

        public int quest_reward_lot_template_id;
        public int reward_lot_index;
        public int reward_lot_name_index;
        public int is_lucky;
        public int type_0;
        public int template_id_0;
        public int value_0;
        public int type_1;
        public int template_id_1;
        public int value_1;
        public int type_2;
        public int template_id_2;
        public int value_2;
    }

    public class Tm_quest_text : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_quest_text_list>(obj);
        }

        public Tm_quest_text_list[] items;
    }

    public class Tm_quest_text_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            this.quest_template_id = Convert.ToInt32(obj[0]);
            // Text columns are decoded from raw byte arrays as UTF-8. If a slot is not a byte
            // array, the as cast yields null and GetString throws ArgumentNullException, so one
            // text column sent as another type fails the whole row.
            title = Encoding.UTF8.GetString(obj[1] as byte[]);
            client_name_1 = Encoding.UTF8.GetString(obj[2] as byte[]);
            client_name_2 = Encoding.UTF8.GetString(obj[3] as byte[]);
            client_face_1 = Convert.ToInt32(obj[4]);
            client_face_2 = Convert.ToInt32(obj[5]);
            client_message_1 = Encoding.UTF8.GetString(obj[6] as byte[]);
            client_message_2 = Encoding.UTF8.GetString(obj[7] as byte[]);
            summary_1 = Encoding.UTF8.GetString(obj[8] as byte[]);
            summary_2 = Encoding.UTF8.GetString(obj[9] as byte[]);
            event_start = Convert.ToInt32(obj[10]);
            event_end = Convert.ToInt32(obj[11]);
            scene_worldmap_id = Convert.ToInt32(obj[12]);
            scene_dungeonicon_id = Convert.ToInt32(obj[13]);
        }

        public int quest_template_id;
        public string title;
        public string client_name_1;
        public string client_name_2;
        public int client_face_1;
        public int client_face_2;
        public string client_message_1;
        public string client_message_2;
        public string summary_1;
        public string summary_2;
        public int event_start;
        public int event_end;
        public int scene_worldmap_id;
        public int scene_dungeonicon_id;
    }

    public class Tm_recent_text : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_recent_text_list>(obj);
        }

        public Tm_recent_text_list[] items;
    }

    public class Tm_recent_text_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Two slots: an integer type at obj[0] and its UTF-8 text at obj[1].
            this.recent_type = Convert.ToInt32(obj[0]);
            text = Encoding.UTF8.GetString(obj[1] as byte[]);
        }

        public int recent_type;
        public string text;
    }
}
