/*
 * Describes one party used in a campaign quest. Parse reads a masked class code, quest ID and
 * party index from slots 0 to 2, then builds the member array from the nested array in slot 3
 * through MsgPackHelper.ParseArrayList. The three ints use the same XOR masking as the other
 * campaign types, so reads before Parse return 0x7D7D7D7D.
 */
using System;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンパーティクラス
    /// </summary>
    public class RocCampaignTeam : IMsgPack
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

		///パーティ番号
        private int _TeamIndex = (int)0x0;

        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            get { return (int)(_ClassCode ^ XOR_BIT32); }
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
        /// パーティ番号
        /// </summary>
        public int TeamIndex
        {
            // The party index is not range-checked; any int from slot 2 is stored.
            get { return (int)(_TeamIndex ^ XOR_BIT32); }
            set { _TeamIndex = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// キャンペーンパーティメンバーリスト配列
        /// </summary>
        public RocCampaignTeamMember[] MemberList { get; protected set; }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            CampaignQuestId = Convert.ToInt32(obj[1]);
            TeamIndex = Convert.ToInt32(obj[2]);
            // MemberList is assigned last, so a failure in the helper leaves the three scalar
            // properties already set.
            MemberList = MsgPackHelper.ParseArrayList<RocCampaignTeamMember>(obj[3] as object[]);
        }
    }
}
