/*
 * Wraps a campaign's quest list and two completion flags. Parse takes the masked class code from
 * slot 0, passes the nested array in slot 1 to MsgPackHelper.ParseArrayList to build
 * RocCampaignQuest entries, and reads IsComplete and IsCompleteRead from slots 2 and 3. In this
 * list type the array comes before the scalar flags, unlike the activity list, where it comes
 * last.
 */
using System;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンクエストリストクラス
    /// </summary>
    public class RocCampaignQuestList : IMsgPack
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

		///完了しているか
        private int _IsComplete = (int)0x0;

		///完了を既に確認しているか
        private int _IsCompleteRead = (int)0x0;

        /// <summary>
        /// ステージ配列
        /// </summary>
        public RocCampaignQuest[] CampaignQuestList { get; protected set; }

        /// <summary>
        /// クラスコード
        /// </summary>
        public int ClassCode
        {
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 完了しているか
        /// </summary>
        public int IsComplete
        {
            // The flags are held as ints; a boolean entry converts to 1 or 0 before masking.
            get { return (int)(_IsComplete ^ XOR_BIT32); }
            set { _IsComplete = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>
        /// 完了を既に確認しているか
        /// </summary>
        public int IsCompleteRead
        {
            get { return (int)(_IsCompleteRead ^ XOR_BIT32); }
            set { _IsCompleteRead = (int)(value ^ XOR_BIT32); }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            ClassCode = Convert.ToInt32(obj[0]);
            // The as-cast gives null for an entry that is not an array. The flags after it are
            // read only if this call returns normally.
            CampaignQuestList = MsgPackHelper.ParseArrayList<RocCampaignQuest>(obj[1] as object[]);
            IsComplete = Convert.ToInt32(obj[2]);
            IsCompleteRead = Convert.ToInt32(obj[3]);
        }
    }
}
