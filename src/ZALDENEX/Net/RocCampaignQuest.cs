/*
 * Holds the state of one campaign quest, parsed from a 27-entry positional array. Each int and
 * ulong value is XORed with a mask of 0x7D bytes in the setter and again in the getter, so code
 * must go through the properties rather than the backing fields. The slots fall into four groups
 * read in order: identity and status (0 to 4), per-quest totals (5 to 14), plain counts (15 to
 * 24), and the start and end of the holding period as 64-bit values (25 and 26). The class has no
 * string fields, so every slot passes through Convert.
 */
using System;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンクエストクラス
    /// </summary>
    public class RocCampaignQuest : IMsgPack
    {
        /// <summary>
        /// 暗号化に使用するXOR値
        /// </summary>
        protected const byte XOR_BIT8 = 0x7D;

        /// <summary>
        /// 暗号化に使用するXOR値
        /// </summary>
        protected const ushort XOR_BIT16 = 0x7D7D;

        /// <summary>
        /// 暗号化に使用するXOR値
        /// </summary>
        protected const uint XOR_BIT32 = 0x7D7D7D7D;

        /// <summary>
        /// 暗号化に使用するXOR値
        /// </summary>
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

		///クラスコード
        private int _ClassCode = (int)0x0;

		///キャンペーンクエストID
        private int _CampaignQuestId = (int)0x0;

		///状態
        private int _State = (int)0x0;

		///開催期間中に開始されたステージか
        private int _IsNew = (int)0x0;

		///開始された回数
        private int _StartCount = (int)0x0;

		///ゾンビ討伐数合計
        private int _HuntZombieCountTotal = (int)0x0;

		///ギミック討伐数合計
        private int _HuntGimmickCountTotal = (int)0x0;

		///シルエット0討伐数合計
        private int _HuntSilhouette0CountTotal = (int)0x0;

		///シルエット1討伐数合計
        private int _HuntSilhouette1CountTotal = (int)0x0;

		///シルエット2討伐数合計
        private int _HuntSilhouette2CountTotal = (int)0x0;

		///カード討伐数合計
        private int _HuntCardCountTotal = (int)0x0;

		///レアリティ討伐数合計
        private int _HuntRarityCountTotal = (int)0x0;

		///属性討伐数合計
        private int _HuntAttributeCountTotal = (int)0x0;

		///ミッション（イベント）達成数合計
        private int _MissionEventCountTotal = (int)0x0;

		///ミッション（エネミー）達成数合計
        private int _MissionEnemyCountTotal = (int)0x0;

		///ゾンビ討伐数
        private int _HuntZombieCount = (int)0x0;

		///ギミック討伐数
        private int _HuntGimmickCount = (int)0x0;

		///シルエット0討伐数
        private int _HuntSilhouette0Count = (int)0x0;

		///シルエット1討伐数
        private int _HuntSilhouette1Count = (int)0x0;

		///シルエット2討伐数
        private int _HuntSilhouette2Count = (int)0x0;

		///カード討伐数
        private int _HuntCardCount = (int)0x0;

		///レアリティ討伐数
        private int _HuntRarityCount = (int)0x0;

		///属性討伐数
        private int _HuntAttributeCount = (int)0x0;

		///ミッション（イベント）達成数
        private int _MissionEventCount = (int)0x0;

		///ミッション（エネミー）達成数
        private int _MissionEnemyCount = (int)0x0;

		///開催期間 開始時刻
        private ulong _StartDatetime = (ulong)0x0;

		///開催期間 終了時刻
        private ulong _EndDatetime = (ulong)0x0;

        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            // Before Parse runs, the backing field is 0, so this reads 0x7D7D7D7D (2105376125)
            // rather than 0. The same holds for every masked int in this class.
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            // The int-XOR-uint expression widens to long, and the cast keeps the low 32 bits. Any
            // int, negative ones included, therefore reads back unchanged.
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// キャンペーンクエストID
        /// </summary>
        public int CampaignQuestId
        {
            get { return (int)(_CampaignQuestId ^ XOR_BIT32); }
            set { _CampaignQuestId = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 状態
        /// </summary>
        public int State
        {
            // State has no range check, so whatever int Convert.ToInt32 produces from obj[2] is
            // stored.
            get { return (int)(_State ^ XOR_BIT32); }
            set { _State = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 開催期間中に開始されたステージか
        /// </summary>
        public int IsNew
        {
            // This flag is held as an int. A boolean entry converts to 1 or 0 and is then masked
            // like any other number, so 1 is stored as 0x7D7D7D7C.
            get { return (int)(_IsNew ^ XOR_BIT32); }
            set { _IsNew = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 開始された回数
        /// </summary>
        public int StartCount
        {
            // StartCount comes from slot 4, the last field of the identity and status group.
            get { return (int)(_StartCount ^ XOR_BIT32); }
            set { _StartCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ゾンビ討伐数合計
        /// </summary>
        public int HuntZombieCountTotal
        {
            // The Total properties (slots 5 to 14) and the plain counts (slots 15 to 24) have
            // separate backing fields. Nothing here derives one group from the other, so a caller
            // that needs both must read both.
            get { return (int)(_HuntZombieCountTotal ^ XOR_BIT32); }
            set { _HuntZombieCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ギミック討伐数合計
        /// </summary>
        public int HuntGimmickCountTotal
        {
            get { return (int)(_HuntGimmickCountTotal ^ XOR_BIT32); }
            set { _HuntGimmickCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット0討伐数合計
        /// </summary>
        public int HuntSilhouette0CountTotal
        {
            get { return (int)(_HuntSilhouette0CountTotal ^ XOR_BIT32); }
            set { _HuntSilhouette0CountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット1討伐数合計
        /// </summary>
        public int HuntSilhouette1CountTotal
        {
            get { return (int)(_HuntSilhouette1CountTotal ^ XOR_BIT32); }
            set { _HuntSilhouette1CountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット2討伐数合計
        /// </summary>
        public int HuntSilhouette2CountTotal
        {
            get { return (int)(_HuntSilhouette2CountTotal ^ XOR_BIT32); }
            set { _HuntSilhouette2CountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// カード討伐数合計
        /// </summary>
        public int HuntCardCountTotal
        {
            get { return (int)(_HuntCardCountTotal ^ XOR_BIT32); }
            set { _HuntCardCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// レアリティ討伐数合計
        /// </summary>
        public int HuntRarityCountTotal
        {
            get { return (int)(_HuntRarityCountTotal ^ XOR_BIT32); }
            set { _HuntRarityCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 属性討伐数合計
        /// </summary>
        public int HuntAttributeCountTotal
        {
            get { return (int)(_HuntAttributeCountTotal ^ XOR_BIT32); }
            set { _HuntAttributeCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（イベント）達成数合計
        /// </summary>
        public int MissionEventCountTotal
        {
            get { return (int)(_MissionEventCountTotal ^ XOR_BIT32); }
            set { _MissionEventCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（エネミー）達成数合計
        /// </summary>
        public int MissionEnemyCountTotal
        {
            get { return (int)(_MissionEnemyCountTotal ^ XOR_BIT32); }
            set { _MissionEnemyCountTotal = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ゾンビ討伐数
        /// </summary>
        public int HuntZombieCount
        {
            // The plain counts follow the same order as the totals: zombie, gimmick, silhouettes 0
            // to 2, card, rarity, attribute, mission event, mission enemy.
            get { return (int)(_HuntZombieCount ^ XOR_BIT32); }
            set { _HuntZombieCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ギミック討伐数
        /// </summary>
        public int HuntGimmickCount
        {
            get { return (int)(_HuntGimmickCount ^ XOR_BIT32); }
            set { _HuntGimmickCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット0討伐数
        /// </summary>
        public int HuntSilhouette0Count
        {
            get { return (int)(_HuntSilhouette0Count ^ XOR_BIT32); }
            set { _HuntSilhouette0Count = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット1討伐数
        /// </summary>
        public int HuntSilhouette1Count
        {
            get { return (int)(_HuntSilhouette1Count ^ XOR_BIT32); }
            set { _HuntSilhouette1Count = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット2討伐数
        /// </summary>
        public int HuntSilhouette2Count
        {
            get { return (int)(_HuntSilhouette2Count ^ XOR_BIT32); }
            set { _HuntSilhouette2Count = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// カード討伐数
        /// </summary>
        public int HuntCardCount
        {
            get { return (int)(_HuntCardCount ^ XOR_BIT32); }
            set { _HuntCardCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// レアリティ討伐数
        /// </summary>
        public int HuntRarityCount
        {
            get { return (int)(_HuntRarityCount ^ XOR_BIT32); }
            set { _HuntRarityCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 属性討伐数
        /// </summary>
        public int HuntAttributeCount
        {
            get { return (int)(_HuntAttributeCount ^ XOR_BIT32); }
            set { _HuntAttributeCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（イベント）達成数
        /// </summary>
        public int MissionEventCount
        {
            get { return (int)(_MissionEventCount ^ XOR_BIT32); }
            set { _MissionEventCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（エネミー）達成数
        /// </summary>
        public int MissionEnemyCount
        {
            get { return (int)(_MissionEnemyCount ^ XOR_BIT32); }
            set { _MissionEnemyCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 開催期間 開始時刻
        /// </summary>
        public ulong StartDatetime
        {
            // The period bounds use the 64-bit mask. Setting 0 stores 0x7D7D7D7D7D7D7D7D, and
            // reading XORs it back to 0.
            get { return _StartDatetime ^ XOR_BIT64; }
            set { _StartDatetime = (ulong)(value ^ XOR_BIT64); }
        }

        /// <summary>
        /// 開催期間 終了時刻
        /// </summary>
        public ulong EndDatetime
        {
            // No check ties EndDatetime to StartDatetime, so an end earlier than the start is
            // stored as given.
            get { return _EndDatetime ^ XOR_BIT64; }
            set { _EndDatetime = (ulong)(value ^ XOR_BIT64); }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            // Every slot is fixed by position. An array shorter than 27 entries throws
            // IndexOutOfRangeException after some properties are already overwritten. A null slot
            // converts to 0, and a number outside the int range throws OverflowException.
            ClassCode = Convert.ToInt32(obj[0]);
            CampaignQuestId = Convert.ToInt32(obj[1]);
            State = Convert.ToInt32(obj[2]);
            IsNew = Convert.ToInt32(obj[3]);
            StartCount = Convert.ToInt32(obj[4]);
            // The totals begin at slot 5, immediately after StartCount.
            HuntZombieCountTotal = Convert.ToInt32(obj[5]);
            HuntGimmickCountTotal = Convert.ToInt32(obj[6]);
            HuntSilhouette0CountTotal = Convert.ToInt32(obj[7]);
            HuntSilhouette1CountTotal = Convert.ToInt32(obj[8]);
            HuntSilhouette2CountTotal = Convert.ToInt32(obj[9]);
            HuntCardCountTotal = Convert.ToInt32(obj[10]);
            HuntRarityCountTotal = Convert.ToInt32(obj[11]);
            HuntAttributeCountTotal = Convert.ToInt32(obj[12]);
            MissionEventCountTotal = Convert.ToInt32(obj[13]);
            MissionEnemyCountTotal = Convert.ToInt32(obj[14]);
            // The plain counts begin at slot 15, ten slots after their Total counterparts.
            HuntZombieCount = Convert.ToInt32(obj[15]);
            HuntGimmickCount = Convert.ToInt32(obj[16]);
            HuntSilhouette0Count = Convert.ToInt32(obj[17]);
            HuntSilhouette1Count = Convert.ToInt32(obj[18]);
            HuntSilhouette2Count = Convert.ToInt32(obj[19]);
            HuntCardCount = Convert.ToInt32(obj[20]);
            HuntRarityCount = Convert.ToInt32(obj[21]);
            HuntAttributeCount = Convert.ToInt32(obj[22]);
            MissionEventCount = Convert.ToInt32(obj[23]);
            MissionEnemyCount = Convert.ToInt32(obj[24]);
            // Convert.ToUInt64 rejects negative numbers with OverflowException. A negative time in
            // slot 25 or 26 therefore stops parsing, with the earlier properties already set.
            StartDatetime = Convert.ToUInt64(obj[25]);
            EndDatetime = Convert.ToUInt64(obj[26]);
        }
    }
}
