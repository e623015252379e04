/*
 * Holds one party member's profile and counters, parsed from a 17-entry positional array. The
 * player name and online ID are decoded from UTF-8 byte arrays and stored plainly, and every int
 * field is stored XORed with 0x7D7D7D7D through its property and unmasked on read. The strings are
 * interleaved with the numbers: the name sits at slot 2, between the player ID and the icon, and
 * the online ID sits at slot 4. String slots and number slots therefore cannot be moved
 * independently. Only plain counts appear here, with no Add or Total group.
 */
using System;
using System.Text;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンパーティメンバークラス
    /// </summary>
    public class RocCampaignTeamMember : IMsgPack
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

		///プレイヤーID
        private int _PlayerId = (int)0x0;
        /// <summary>
        /// プレイヤー名
        /// </summary>
        public string PlayerName { get; protected set; }

		///プレイヤーアイコン
        private int _PlayerIcon = (int)0x0;
        /// <summary>
        /// オンラインID
        /// </summary>
        public string OnlineId { get; protected set; }

		///レベル
        private int _Level = (int)0x0;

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

		///チャット通信制限されてるか
        private int _ChatDisabled = (int)0x0;

        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// プレイヤーID
        /// </summary>
        public int PlayerId
        {
            // Masking works on the raw bits, so a player ID of 0 is stored as 0x7D7D7D7D. An
            // untouched backing field of 0 reads back as 0x7D7D7D7D.
            get { return (int)(_PlayerId ^ XOR_BIT32); }
            set { _PlayerId = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// プレイヤーアイコン
        /// </summary>
        public int PlayerIcon
        {
            // The icon is a plain int taken from slot 3, directly after the name.
            get { return (int)(_PlayerIcon ^ XOR_BIT32); }
            set { _PlayerIcon = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// レベル
        /// </summary>
        public int Level
        {
            // Level has no bounds check. Convert.ToInt32 throws OverflowException for a value in
            // slot 5 outside the int range, before this setter runs.
            get { return (int)(_Level ^ XOR_BIT32); }
            set { _Level = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ゾンビ討伐数
        /// </summary>
        public int HuntZombieCount
        {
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
        /// チャット通信制限されてるか
        /// </summary>
        public int ChatDisabled
        {
            // ChatDisabled reads slot 16, the last one. A boolean entry becomes 1 or 0 before
            // masking.
            get { return (int)(_ChatDisabled ^ XOR_BIT32); }
            set { _ChatDisabled = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            // Slots are fixed by position. A shorter array throws IndexOutOfRangeException after
            // some properties are already overwritten, and a null numeric slot becomes 0.
            ClassCode = Convert.ToInt32(obj[0]);
            PlayerId = Convert.ToInt32(obj[1]);
            // An entry that is not a byte array becomes null through the as-cast, and GetString
            // then throws ArgumentNullException. An empty byte array gives an empty name.
            PlayerName = Encoding.UTF8.GetString(obj[2] as byte[]);
            PlayerIcon = Convert.ToInt32(obj[3]);
            // The online ID must also arrive as raw bytes. Because it sits at slot 4, a failure
            // here leaves the ID, name and icon already set.
            OnlineId = Encoding.UTF8.GetString(obj[4] as byte[]);
            Level = Convert.ToInt32(obj[5]);
            // Counts from slot 6 to slot 15 follow the same order as in the activity and quest
            // types: zombie, gimmick, silhouettes 0 to 2, card, rarity, attribute, mission event,
            // mission enemy.
            HuntZombieCount = Convert.ToInt32(obj[6]);
            HuntGimmickCount = Convert.ToInt32(obj[7]);
            HuntSilhouette0Count = Convert.ToInt32(obj[8]);
            HuntSilhouette1Count = Convert.ToInt32(obj[9]);
            HuntSilhouette2Count = Convert.ToInt32(obj[10]);
            HuntCardCount = Convert.ToInt32(obj[11]);
            HuntRarityCount = Convert.ToInt32(obj[12]);
            HuntAttributeCount = Convert.ToInt32(obj[13]);
            MissionEventCount = Convert.ToInt32(obj[14]);
            MissionEnemyCount = Convert.ToInt32(obj[15]);
            // Nothing after slot 16 is read, so trailing entries are ignored.
            ChatDisabled = Convert.ToInt32(obj[16]);
        }
    }
}
