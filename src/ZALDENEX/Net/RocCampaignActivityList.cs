/*
 * Wraps a list of campaign activity records. Parse reads a masked class code and a total count
 * from slots 0 and 1, then passes the nested array in slot 2 to MsgPackHelper.ParseArrayList to
 * build RocCampaignActivity objects. TotalActivityCount is stored as received and is never
 * compared with the array length.
 */
using System;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンアクティビティリストクラス
    /// </summary>
    public class RocCampaignActivityList : IMsgPack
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

		///総アクティビティ数
        private int _TotalActivityCount = (int)0x0;

        /// <summary>
        /// アクティビティ配列
        /// </summary>
        public RocCampaignActivity[] CampaignActivityList { get; protected set; }

        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 総アクティビティ数
        /// </summary>
        public int TotalActivityCount
        {
            // Before Parse runs, this returns 0x7D7D7D7D because the backing field starts unmasked
            // at 0.
            get { return (int)(_TotalActivityCount ^ XOR_BIT32); }
            set { _TotalActivityCount = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            TotalActivityCount = Convert.ToInt32(obj[1]);
            // Slot 2 must be an object array; any other type reaches the helper as null through
            // the as-cast.
            CampaignActivityList = MsgPackHelper.ParseArrayList<RocCampaignActivity>(obj[2] as object[]);
        }
    }
}
