// RocTradeList.cs
namespace ZALDENEX.Net
{
    //=================================================================
    // 交易
    //=================================================================
    public class RocTradeList : IMsgPack
    {
        // XOR 辅助表达位宽
        protected const byte XOR_BIT8 = (byte)0x7D;
        protected const ushort XOR_BIT16 = (ushort)0x7D7D;
        protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
        protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		//!< 类型信息类码
		private int _ClassCode;

        /// <summary>
        /// 类型信息类码
        /// </summary>
        public int ClassCode
        {
            get
            {
                // Uses the same mask scheme as the other trade classes, so a list that was never
                // parsed reads ClassCode as 2105376125.
                return (int)(_ClassCode ^ 0x7D7D7D7D);
            }
            set
            {
                _ClassCode = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 交易列表
        /// </summary>
        public RocTrade[] TradeList { get; protected set; }

        /// <summary>
        /// Index 0 holds the class code and index 1 the nested array of trades. TradeList stays
        /// null until this runs, and index 1 reaches MsgPackHelper.ParseArrayList as null when it
        /// is not an object array.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TradeList = (RocTrade[])MsgPackHelper.ParseArrayList<RocTrade>(obj[1] as object[]);

        }

    }

}
