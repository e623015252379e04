/*
 * Startup deck rows are parsed from positional slots, and IsStartup tests a given card against one
 * row.
 */
namespace ZALDENEX.Net
{
    using System;
    public class Tm_startup_deck : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_startup_deck_list>(obj);
        }

        public Tm_startup_deck_list[] items;
    }

    public class Tm_startup_deck_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            this.group = Convert.ToInt32(obj[0]);
            card_template_id = Convert.ToInt32(obj[1]);
            personality = Convert.ToInt32(obj[2]);
            deck_0 = Convert.ToInt32(obj[3]);
            deck_1 = Convert.ToInt32(obj[4]);
        }

        public int group;
        public int card_template_id;
        public int personality;
        public int deck_0;
        public int deck_1;

        public bool IsStartup(CardInfo card)
        {
            // A card matches only when its base template id and its personality, cast to int, both
            // equal this row's values; group, deck_0 and deck_1 play no part. For example, a card
            // with template 101 and personality 2 matches a row holding (101, 2) but not one
            // holding (101, 3).
            if (this.card_template_id != card.BaseCard.TemplateID)
            {
                return false;
            }

            if (this.personality != (int)card.Personality)
            {
                return false;
            }

            return true;
        }
    }

    public class Tm_tutorial_hunt : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_tutorial_hunt_list>(obj);
        }

        public Tm_tutorial_hunt_list[] items;
    }

    public class Tm_tutorial_hunt_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
        }
    }
}
