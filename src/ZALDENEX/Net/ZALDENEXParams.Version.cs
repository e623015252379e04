/*
 * Describes the server settings for each app version: hosts, store links, package ids, and version
 * numbers for the parameter tables, localization, movies and each asset bundle category.
 * Tm_version_list parses every record. GetData picks the record whose app field equals the client
 * version derived from the boot access server. GetVersion on that record then maps a VersionType
 * to the matching number.
 */
namespace ZALDENEX.Net
{
    using System;
    using System.Text;

    public class Tm_version_list : IMsgPack
    {
        //record 유무 체크를 위한 리스트 값 그대로 사용
        public void Parse(object[] obj)
        {
            // items holds every record in payload order, and GetData searches it.
            items = MsgPackHelper.ParseArrayList<Tm_version_list_list>(obj);
        }

        //record 찾아 리턴 element cnt는 그렇게 많지 않을 예정이므로 find로 검색
        public Tm_version_list_list GetData()
        {
            // The client version for the server chosen at boot is cast to int and compared with
            // each record's app field.
            var appVer = (int)ZALDENEXServerHelper.ClientVersions(ZALDENEXNetManager.SharedInstance.BootAccessServer);
            // Array.Find returns the first matching record, or null when none matches, so callers
            // must handle a missing record. For example, with a client version of 3 and records
            // for app 2 and app 3, the app 3 record is returned. If two records share app 3, the
            // earlier one wins.
            var data = Array.Find(items, i => i.app == appVer);
            return data;
        }

        public Tm_version_list_list[] items;
    }

    public class Tm_version_list_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // There are 28 slots in a fixed order: app, then seven UTF-8 strings at 1 to 7, then
            // integers from obj[8] to obj[27]. Moving any column shifts every index after it.
            this.app = Convert.ToInt32(obj[0]);
            // A string slot that is not a byte array becomes null through the as cast, and
            // GetString then throws ArgumentNullException.
            host_api = Encoding.UTF8.GetString(obj[1] as byte[]);
            host_cdn = Encoding.UTF8.GetString(obj[2] as byte[]);
            pennant_api = Encoding.UTF8.GetString(obj[3] as byte[]);
            ios_store_url = Encoding.UTF8.GetString(obj[4] as byte[]);
            android_store_url = Encoding.UTF8.GetString(obj[5] as byte[]);
            app_id = Encoding.UTF8.GetString(obj[6] as byte[]);
            package_name = Encoding.UTF8.GetString(obj[7] as byte[]);
            review = Convert.ToInt32(obj[8]);
            param_game = Convert.ToInt32(obj[9]);
            param_other = Convert.ToInt32(obj[10]);
            abundle_card = Convert.ToInt32(obj[11]);
            abundle_map = Convert.ToInt32(obj[12]);
            abundle_itemicon = Convert.ToInt32(obj[13]);
            abundle_model = Convert.ToInt32(obj[14]);
            abundle_battleeffect = Convert.ToInt32(obj[15]);
            abundle_chara = Convert.ToInt32(obj[16]);
            abundle_charaicon = Convert.ToInt32(obj[17]);
            abundle_silhouetteicon = Convert.ToInt32(obj[18]);
            abundle_attributeicon = Convert.ToInt32(obj[19]);
            abundle_banner = Convert.ToInt32(obj[20]);
            eventdata = Convert.ToInt32(obj[21]);
            localize = Convert.ToInt32(obj[22]);
            media_movie = Convert.ToInt32(obj[23]);
            webview = Convert.ToInt32(obj[24]);
            ios = Convert.ToInt32(obj[25]);
            android = Convert.ToInt32(obj[26]);
            fixedmsgmode = Convert.ToInt32(obj[27]);
        }

        public int app;
        public string host_api;
        public string host_cdn;
        public string pennant_api;
        public string ios_store_url;
        public string android_store_url;
        public string app_id;
        public string package_name;
        public int review;
        public int param_game;
        public int param_other;
        public int abundle_card;
        public int abundle_map;
        public int abundle_itemicon;
        public int abundle_model;
        public int abundle_battleeffect;
        public int abundle_chara;
        public int abundle_charaicon;
        public int abundle_silhouetteicon;
        public int abundle_attributeicon;
        public int abundle_banner;
        public int eventdata;
        public int localize;
        public int media_movie;
        public int webview;
        public int ios;
        public int android;
        public int fixedmsgmode;

        //필요한 버전 리턴
        public int GetVersion(VersionType type)
        {
            // The 0 is always overwritten. Only fifteen types have a case, and every other
            // VersionType value returns -1. The review, webview, ios, android and fixedmsgmode
            // fields and all string fields are never returned here.
            int reValue = 0;
            switch (type)
            {
                case VersionType.param_game:
                    reValue = param_game;
                    break;

                case VersionType.param_other:
                    reValue = param_other;
                    break;

                case VersionType.localize:
                    reValue = localize;
                    break;

                case VersionType.media_movie:
                    reValue = media_movie;
                    break;

                case VersionType.abundle_card:
                    reValue = abundle_card;
                    break;

                case VersionType.abundle_map:
                    reValue = abundle_map;
                    break;

                case VersionType.abundle_itemicon:
                    reValue = abundle_itemicon;
                    break;

                case VersionType.abundle_model:
                    reValue = abundle_model;
                    break;

                case VersionType.abundle_battleeffect:
                    reValue = abundle_battleeffect;
                    break;

                case VersionType.abundle_chara:
                    reValue = abundle_chara;
                    break;

                case VersionType.abundle_charaicon:
                    reValue = abundle_charaicon;
                    break;

                case VersionType.abundle_silhouetteicon:
                    reValue = abundle_silhouetteicon;
                    break;

                case VersionType.abundle_attributeicon:
                    reValue = abundle_attributeicon;
                    break;

                case VersionType.abundle_banner:
                    reValue = abundle_banner;
                    break;

                case VersionType.eventdata:
                    reValue = eventdata;
                    break;

                default:
                    reValue = -1;
                    break;
            }

            return reValue;
        }
    }

    public class Tm_webview_host : IMsgPack
    {
        public void Parse(object[] obj)
        {
            items = MsgPackHelper.ParseArrayList<Tm_webview_host_list>(obj);
        }

        public Tm_webview_host_list[] items;
    }

    public class Tm_webview_host_list : IMsgPack
    {
        public void Parse(object[] obj)
        {
            // Each row holds one host string, decoded from the UTF-8 bytes at obj[0].
            host = Encoding.UTF8.GetString(obj[0] as byte[]);
        }

        //host
        public string host;
    }
}
