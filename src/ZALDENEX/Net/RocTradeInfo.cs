// RocTradeInfo.cs
namespace ZALDENEX.Net
{
    //=================================================================
    // 交易
    //=================================================================
    public class RocTradeInfo : IMsgPack
    {
        // XOR 辅助表达位宽
        protected const byte XOR_BIT8 = (byte)0x7D;
        protected const ushort XOR_BIT16 = (ushort)0x7D7D;
        protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
        /// <summary>
        /// The 64-bit pattern is the one applied to the two long date fields; the int fields use
        /// the 32-bit pattern.
        /// </summary>
        protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		//!< 类型信息类码
		private int _ClassCode;

		//!< 注册日時
		private long _RegisterDate;

		//!< 期限
		private long _DeleteDate;

		//!< 状态
		private int _State;

		//!< 未申请
		private int _IsNew;

        public RocTradeInfo()
        {

        }

        /// <summary>
        /// 类型信息类码
        /// </summary>
        public int ClassCode
        {
            get
            {
                return (int)(_ClassCode ^ 0x7D7D7D7D);
            }
            set
            {
                _ClassCode = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 注册日時
        /// </summary>
        public long RegisterDate
        {
            get
            {
                // The 64-bit literal is a long, so the signed field is XORed directly and each of
                // its eight bytes is flipped by 0x7D; a fresh object reads 0x7D7D7D7D7D7D7D7D
                // here.
                return (long)(_RegisterDate ^ 0x7D7D7D7D7D7D7D7D);
            }
            set
            {
                // For example, 1 is stored as 0x7D7D7D7D7D7D7D7C; the ulong view and the unchecked
                // cast let negative values round-trip.
                _RegisterDate = (long)((ulong)value ^ 0x7D7D7D7D7D7D7D7D);
            }
        }

        /// <summary>
        /// 期限
        /// </summary>
        public long DeleteDate
        {
            get
            {
                return (long)(_DeleteDate ^ 0x7D7D7D7D7D7D7D7D);
            }
            set
            {
                _DeleteDate = (long)((ulong)value ^ 0x7D7D7D7D7D7D7D7D);
            }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public int State
        {
            get
            {
                return (int)(_State ^ 0x7D7D7D7D);
            }
            set
            {
                _State = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 发送物体列表
        /// </summary>
        public RocTradeEntry[] PlayerSendList { get; protected set; }

        /// <summary>
        /// 所需物品列表
        /// </summary>
        public RocTradeEntry[] PlayerRequestList { get; protected set; }

        /// <summary>
        /// 发送物体列表
        /// </summary>
        public RocTradeEntry[] TargetPlayerSendList { get; protected set; }

        /// <summary>
        /// 所需物品列表
        /// </summary>
        public RocTradeEntry[] TargetPlayerRequestList { get; protected set; }

        /// <summary>
        /// 未申请
        /// </summary>
        public int IsNew
        {
            get
            {
                return (int)(_IsNew ^ 0x7D7D7D7D);
            }
            set
            {
                _IsNew = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// Reads a positional array: 0 is ClassCode, 1 and 2 are the dates as 64-bit values, 3 is
        /// State, 4 is IsNew, and 5 to 8 are four nested arrays. IsNew is read before the lists
        /// even though it is declared after them.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            // Uses ToInt64 rather than ToInt32, so dates beyond the int range are kept.
            RegisterDate = System.Convert.ToInt64(obj[1]);
            DeleteDate = System.Convert.ToInt64(obj[2]);
            State = System.Convert.ToInt32(obj[3]);
            IsNew = System.Convert.ToInt32(obj[4]);
            // Each nested element is taken with as object[], so a value that is not an object
            // array reaches MsgPackHelper.ParseArrayList as null, and the result is cast to the
            // entry array type. The four list properties have protected setters and stay null
            // until Parse assigns them.
            PlayerSendList = (RocTradeEntry[])MsgPackHelper.ParseArrayList<RocTradeEntry>(obj[5] as object[]);
            PlayerRequestList = (RocTradeEntry[])MsgPackHelper.ParseArrayList<RocTradeEntry>(obj[6] as object[]);
            TargetPlayerSendList = (RocTradeEntry[])MsgPackHelper.ParseArrayList<RocTradeEntry>(obj[7] as object[]);
            TargetPlayerRequestList = (RocTradeEntry[])MsgPackHelper.ParseArrayList<RocTradeEntry>(obj[8] as object[]);

        }

    }

}
