// RocTradeResult.cs
namespace ZALDENEX.Net
{
    //=================================================================
    // 交易結果
    //=================================================================
    public class RocTradeResult : IMsgPack
    {
        // XOR 辅助表达位宽
        protected const byte XOR_BIT8 = (byte)0x7D;
        protected const ushort XOR_BIT16 = (ushort)0x7D7D;
        protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
        protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		//!< 类型信息类码
		private int _ClassCode;

		//!< 目标玩家ID
		private int _TargetPlayerId;
		/// <summary>
		/// 目标玩家帐户ID
		/// </summary>
		public string TargetOnlineId { get; protected set; }

		//!< 注册日時
		private int _RegisterDate;

		//!< 期限
		private int _DeleteDate;

		//!< 状态
		private int _State;

		/// <summary>
		/// 物体已登录
		/// </summary>
		public RocPresentInfo[] PresentList { get; protected set; }

		/// <summary>
		/// 所需物品已登录
		/// </summary>
		public RocPresentInfo[] RepresentList { get; protected set; }

		/// <summary>
		/// 资源交替记录
		/// </summary>
		public RocValueInfo[] DisposeList { get; protected set; }

        public RocTradeResult()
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
        /// 目标玩家ID
        /// </summary>
        public int TargetPlayerId
        {
            get
            {
                // The player ID is masked like the other ints, while TargetOnlineId, a string, is
                // stored as it is.
                return (int)(_TargetPlayerId ^ 0x7D7D7D7D);
            }
            set
            {
                _TargetPlayerId = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 注册日時
        /// </summary>
        public int RegisterDate
        {
            get
            {
                // The dates here are 32-bit, masked with 0x7D7D7D7D and read with ToInt32, unlike
                // the 64-bit dates of RocTradeInfo; a source value beyond the int range makes
                // Parse throw OverflowException.
                return (int)(_RegisterDate ^ 0x7D7D7D7D);
            }
            set
            {
                _RegisterDate = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 期限
        /// </summary>
        public int DeleteDate
        {
            get
            {
                return (int)(_DeleteDate ^ 0x7D7D7D7D);
            }
            set
            {
                _DeleteDate = (int)((uint)value ^ 0x7D7D7D7D);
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
        /// The positional layout is: 0 class code, 1 target player ID, 2 target online ID as raw
        /// bytes, 3 and 4 the dates, 5 state, then three nested arrays at 6 to 8. The array must
        /// have at least nine elements.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            // Decoded as UTF-8; if position 2 is not a byte array, as yields null and
            // Encoding.GetString throws ArgumentNullException.
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            RegisterDate = System.Convert.ToInt32(obj[3]);
            DeleteDate = System.Convert.ToInt32(obj[4]);
            State = System.Convert.ToInt32(obj[5]);
            // The present and represent lists share the RocPresentInfo element type, while index 8
            // holds RocValueInfo records; each parsed array is cast to its typed array.
            PresentList = (RocPresentInfo[])MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[6] as object[]);
            RepresentList = (RocPresentInfo[])MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[7] as object[]);
            DisposeList = (RocValueInfo[])MsgPackHelper.ParseArrayList<RocValueInfo>(obj[8] as object[]);

        }

    }

}
