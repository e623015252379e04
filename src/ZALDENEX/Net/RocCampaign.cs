/*
 * Holds one campaign record from a server reply row. Parse reads nine slots by position and stores
 * each through its property. Every property keeps its value XORed with a fixed mask in its private
 * field and XORs again on read, so callers only see plain values. Seven values are ints using the
 * 32-bit mask; the two datetimes are ulongs using the 64-bit mask.
 */
using System;
namespace ZALDENEX.Net
{
    /// <summary>
    /// キャンペーンクラス (CAMPAIGN_GET): 開催中のキャンペーンとプレイヤーの参加状態
    /// </summary>
    public class RocCampaign : IMsgPack
    {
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

		///キャンペーンテンプレートID
        private int _CampaignTemplateId = (int)0x0;

		///開催状態 (CampaignDefine.EState)
        private int _EventState = (int)0x0;

		///プレイヤーの参加状態 (CampaignDefine.EPlayerState)
        private int _PlayerState = (int)0x0;

		///所属チーム番号 (0:未所属)
        private int _TeamIndex = (int)0x0;

		///開始アイコン既読
        private int _IsStartRead = (int)0x0;

		///終了アイコン既読
        private int _IsCloseRead = (int)0x0;

		///開催期間 開始時刻
        private ulong _StartDatetime = (ulong)0x0;

		///開催期間 終了時刻
        private ulong _EndDatetime = (ulong)0x0;

        /// <summary>
        /// Backing fields start at 0, so a getter read before Parse or its setter returns the mask
        /// value itself, not 0.
        /// </summary>
        public int ClassCode
        {
            // int ^ uint is computed as long; the mask's top bit is clear, so the result always
            // fits in int. Example: setting 5 stores 5 ^ mask, and the getter's second XOR gives 5
            // back.
            get { return (int)(_ClassCode ^ XOR_BIT32); }
            set { _ClassCode = (int)(value ^ XOR_BIT32); }
        }

        public int CampaignTemplateId
        {
            get { return (int)(_CampaignTemplateId ^ XOR_BIT32); }
            set { _CampaignTemplateId = (int)(value ^ XOR_BIT32); }
        }

        public int EventState
        {
            get { return (int)(_EventState ^ XOR_BIT32); }
            set { _EventState = (int)(value ^ XOR_BIT32); }
        }

        public int PlayerState
        {
            get { return (int)(_PlayerState ^ XOR_BIT32); }
            set { _PlayerState = (int)(value ^ XOR_BIT32); }
        }

        public int TeamIndex
        {
            get { return (int)(_TeamIndex ^ XOR_BIT32); }
            set { _TeamIndex = (int)(value ^ XOR_BIT32); }
        }

        public int IsStartRead
        {
            get { return (int)(_IsStartRead ^ XOR_BIT32); }
            set { _IsStartRead = (int)(value ^ XOR_BIT32); }
        }

        public int IsCloseRead
        {
            get { return (int)(_IsCloseRead ^ XOR_BIT32); }
            set { _IsCloseRead = (int)(value ^ XOR_BIT32); }
        }

        public ulong StartDatetime
        {
            // ulong ^ ulong needs no cast; applying the same XOR twice returns the value that was
            // set.
            get { return _StartDatetime ^ XOR_BIT64; }
            set { _StartDatetime = value ^ XOR_BIT64; }
        }

        public ulong EndDatetime
        {
            get { return _EndDatetime ^ XOR_BIT64; }
            set { _EndDatetime = value ^ XOR_BIT64; }
        }

        /// <summary>.
        /// 解析
        /// </summary>
        /// <param name="obj">解析元配列</param>
        public void Parse(object[] obj)
        {
            // A row with fewer than nine slots throws IndexOutOfRangeException, and a number
            // outside int range makes Convert throw OverflowException; properties set before the
            // throw keep their new values.
            ClassCode = Convert.ToInt32(obj[0]);
            CampaignTemplateId = Convert.ToInt32(obj[1]);
            EventState = Convert.ToInt32(obj[2]);
            PlayerState = Convert.ToInt32(obj[3]);
            TeamIndex = Convert.ToInt32(obj[4]);
            IsStartRead = Convert.ToInt32(obj[5]);
            IsCloseRead = Convert.ToInt32(obj[6]);
            StartDatetime = Convert.ToUInt64(obj[7]);
            EndDatetime = Convert.ToUInt64(obj[8]);
        }
    }
}
