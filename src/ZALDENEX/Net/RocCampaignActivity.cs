/*
 * Holds one campaign activity record read from a positional object array: Parse takes 29 entries,
 * obj[0] to obj[28], and assigns each one through its property. Every int and ulong backing field
 * stores its value XORed with a mask filled with 0x7D bytes, and the getter removes the mask
 * again. The two strings are decoded from UTF-8 byte arrays and kept as plain values. Two groups
 * of counters come from separate fixed slots: the CountAdd values and the plain counts. The
 * backing fields start at 0 rather than at a masked 0, so a property read before Parse returns the
 * mask, 0x7D7D7D7D, not 0.
 */
using System;
using System.Text;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンアクティビティクラス
    /// </summary>
    public class RocCampaignActivity : IMsgPack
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

		///対象者プレイヤーID
        private int _TargetPlayerId = (int)0x0;
        /// <summary>
        /// プレイヤー名
        /// </summary>
        public string TargetPlayerName { get; protected set; }
        /// <summary>
        /// オンラインID
        /// </summary>
        public string TargetOnlineId { get; protected set; }

		///キャンペーンクエストID
        private int _CampaignQuestId = (int)0x0;

		///パーティ番号
        private int _TeamIndex = (int)0x0;

		///クリアしたか
        private int _IsClear = (int)0x0;

		///クリア時刻
        private ulong _RegisterDate = (ulong)0x0;

		///ゾンビ討伐数加算分
        private int _HuntZombieCountAdd = (int)0x0;

		///ギミック討伐数加算分
        private int _HuntGimmickCountAdd = (int)0x0;

		///シルエット0討伐数加算分
        private int _HuntSilhouette0CountAdd = (int)0x0;

		///シルエット1討伐数加算分
        private int _HuntSilhouette1CountAdd = (int)0x0;

		///シルエット2討伐数加算分
        private int _HuntSilhouette2CountAdd = (int)0x0;

		///カード討伐数加算分
        private int _HuntCardCountAdd = (int)0x0;

		///レアリティ討伐数加算分
        private int _HuntRarityCountAdd = (int)0x0;

		///属性討伐数加算分
        private int _HuntAttributeCountAdd = (int)0x0;

		///ミッション（イベント）達成数加算分
        private int _MissionEventCountAdd = (int)0x0;

		///ミッション（エネミー）達成数加算分
        private int _MissionEnemyCountAdd = (int)0x0;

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
        private int _TargetChatDisabled = (int)0x0;
        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            // The getter XORs the stored bits with the same mask once more, and two XORs with one
            // value give back the input. For example, setting 1 stores 0x7D7D7D7C and reading it
            // gives 1.
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            // An int XORed with a uint widens to long, and the cast to int keeps the low 32 bits.
            // Negative values therefore round-trip too: -1 is stored as 0x82828282 and reads back
            // as -1.
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 対象者プレイヤーID
        /// </summary>
        public int TargetPlayerId
        {
            // XOR with a non-zero mask changes every value, so the private field never holds the
            // plain player ID. Other code must read it through this property.
            get { return (int)(_TargetPlayerId ^ XOR_BIT32); }
            set { _TargetPlayerId = (int)(value ^ XOR_BIT32); }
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
        /// パーティ番号
        /// </summary>
        public int TeamIndex
        {
            // Parse fills the party index from obj[5] with no range check, so any int on the wire
            // is stored as given.
            get { return (int)(_TeamIndex ^ XOR_BIT32); }
            set { _TeamIndex = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// クリアしたか
        /// </summary>
        public int IsClear
        {
            // This flag is held as an int. A boolean entry converts to 1 or 0 before masking, so
            // true is stored as 0x7D7D7D7C.
            get { return (int)(_IsClear ^ XOR_BIT32); }
            set { _IsClear = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// クリア時刻
        /// </summary>
        public ulong RegisterDate
        {
            // The 64-bit field uses the 64-bit mask. A ulong XORed with a ulong stays a ulong, so
            // the read loses no bits and needs no cast.
            get { return _RegisterDate ^ XOR_BIT64; }
            // Setting 0 stores 0x7D7D7D7D7D7D7D7D. Reading XORs it back to 0.
            set { _RegisterDate = (ulong)(value ^ XOR_BIT64); }
        }

        /// <summary>
        /// ゾンビ討伐数加算分
        /// </summary>
        public int HuntZombieCountAdd
        {
            // The CountAdd properties mask their values exactly like the plain counts below. Each
            // has its own backing field, so writing one leaves its plain counterpart unchanged,
            // and nothing in this class adds one to the other.
            get { return (int)(_HuntZombieCountAdd ^ XOR_BIT32); }
            set { _HuntZombieCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ギミック討伐数加算分
        /// </summary>
        public int HuntGimmickCountAdd
        {
            get { return (int)(_HuntGimmickCountAdd ^ XOR_BIT32); }
            set { _HuntGimmickCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット0討伐数加算分
        /// </summary>
        public int HuntSilhouette0CountAdd
        {
            get { return (int)(_HuntSilhouette0CountAdd ^ XOR_BIT32); }
            set { _HuntSilhouette0CountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット1討伐数加算分
        /// </summary>
        public int HuntSilhouette1CountAdd
        {
            get { return (int)(_HuntSilhouette1CountAdd ^ XOR_BIT32); }
            set { _HuntSilhouette1CountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// シルエット2討伐数加算分
        /// </summary>
        public int HuntSilhouette2CountAdd
        {
            get { return (int)(_HuntSilhouette2CountAdd ^ XOR_BIT32); }
            set { _HuntSilhouette2CountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// カード討伐数加算分
        /// </summary>
        public int HuntCardCountAdd
        {
            get { return (int)(_HuntCardCountAdd ^ XOR_BIT32); }
            set { _HuntCardCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// レアリティ討伐数加算分
        /// </summary>
        public int HuntRarityCountAdd
        {
            get { return (int)(_HuntRarityCountAdd ^ XOR_BIT32); }
            set { _HuntRarityCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 属性討伐数加算分
        /// </summary>
        public int HuntAttributeCountAdd
        {
            get { return (int)(_HuntAttributeCountAdd ^ XOR_BIT32); }
            set { _HuntAttributeCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（イベント）達成数加算分
        /// </summary>
        public int MissionEventCountAdd
        {
            get { return (int)(_MissionEventCountAdd ^ XOR_BIT32); }
            set { _MissionEventCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ミッション（エネミー）達成数加算分
        /// </summary>
        public int MissionEnemyCountAdd
        {
            get { return (int)(_MissionEnemyCountAdd ^ XOR_BIT32); }
            set { _MissionEnemyCountAdd = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// ゾンビ討伐数
        /// </summary>
        public int HuntZombieCount
        {
            // The plain counts sit ten slots after their CountAdd counterparts, in the same order:
            // zombie, gimmick, silhouettes 0 to 2, card, rarity, attribute, mission event, mission
            // enemy.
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
        public int TargetChatDisabled
        {
            // Parse fills this from obj[28], the last slot it reads. Convert.ToInt32 turns a
            // boolean entry into 1 or 0 before it is masked.
            get { return (int)(_TargetChatDisabled ^ XOR_BIT32); }
            set { _TargetChatDisabled = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            // Entries are read only by position, so the array order is the contract: adding or
            // removing a slot shifts every later index. An array shorter than 29 entries throws
            // IndexOutOfRangeException partway through, and the properties already assigned keep
            // their new values. Convert.ToInt32 turns a null entry into 0 and throws
            // OverflowException for a number outside the int range.
            ClassCode = Convert.ToInt32(obj[0]);
            TargetPlayerId = Convert.ToInt32(obj[1]);
            // The as-cast gives null when the entry is not a byte array, for example when it is
            // already a string. Encoding.UTF8.GetString then throws ArgumentNullException. An
            // empty byte array gives an empty name.
            TargetPlayerName = Encoding.UTF8.GetString(obj[2] as byte[]);
            // The online ID follows the same rule as the name: the slot must hold raw bytes, and
            // the decoded string is stored unmasked.
            TargetOnlineId = Encoding.UTF8.GetString(obj[3] as byte[]);
            CampaignQuestId = Convert.ToInt32(obj[4]);
            TeamIndex = Convert.ToInt32(obj[5]);
            IsClear = Convert.ToInt32(obj[6]);
            // Convert.ToUInt64 throws OverflowException for a negative number. The clear time must
            // therefore arrive as a non-negative integer, or parsing stops here with slots 0 to 6
            // already applied.
            RegisterDate = Convert.ToUInt64(obj[7]);
            // The CountAdd group fills slots 8 to 17, directly after the clear time.
            HuntZombieCountAdd = Convert.ToInt32(obj[8]);
            HuntGimmickCountAdd = Convert.ToInt32(obj[9]);
            HuntSilhouette0CountAdd = Convert.ToInt32(obj[10]);
            HuntSilhouette1CountAdd = Convert.ToInt32(obj[11]);
            HuntSilhouette2CountAdd = Convert.ToInt32(obj[12]);
            HuntCardCountAdd = Convert.ToInt32(obj[13]);
            HuntRarityCountAdd = Convert.ToInt32(obj[14]);
            HuntAttributeCountAdd = Convert.ToInt32(obj[15]);
            MissionEventCountAdd = Convert.ToInt32(obj[16]);
            MissionEnemyCountAdd = Convert.ToInt32(obj[17]);
            // The plain counts fill slots 18 to 27 in the same order as the CountAdd group above.
            HuntZombieCount = Convert.ToInt32(obj[18]);
            HuntGimmickCount = Convert.ToInt32(obj[19]);
            HuntSilhouette0Count = Convert.ToInt32(obj[20]);
            HuntSilhouette1Count = Convert.ToInt32(obj[21]);
            HuntSilhouette2Count = Convert.ToInt32(obj[22]);
            HuntCardCount = Convert.ToInt32(obj[23]);
            HuntRarityCount = Convert.ToInt32(obj[24]);
            HuntAttributeCount = Convert.ToInt32(obj[25]);
            MissionEventCount = Convert.ToInt32(obj[26]);
            MissionEnemyCount = Convert.ToInt32(obj[27]);
            // No entry after index 28 is read, so extra trailing entries are ignored.
            TargetChatDisabled = Convert.ToInt32(obj[28]);
        }
    }
}
