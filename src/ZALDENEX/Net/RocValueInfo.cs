// RocValueInfo.cs
namespace ZALDENEX.Net
{
    //=================================================================
    // 资源交替记录
    //=================================================================
    public class RocValueInfo : IMsgPack
    {
        // XOR 辅助表达位宽
        protected const byte XOR_BIT8 = (byte)0x7D;
        protected const ushort XOR_BIT16 = (ushort)0x7D7D;
        protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
        /// <summary>
        /// The 64-bit pattern serves the ulong ItemTemplateId; the other fields use the 32-bit
        /// pattern.
        /// </summary>
        protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		//!< 类型信息类码
		private int _ClassCode;

		//!< 类型 BattleDefine.PresentType
		private int _Type;

		//!< 条目Templateid
		private ulong _ItemTemplateId;

		//!< 条目Index
		private int _ItemIndex;

		//!< 交易变位值
		private int _NowValue;

		//!< 交易前变位值
		private int _OldValue;

        public RocValueInfo()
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
        /// 类型 BattleDefine.PresentType
        /// </summary>
        public int Type
        {
            get
            {
                return (int)(_Type ^ 0x7D7D7D7D);
            }
            set
            {
                _Type = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 条目Templateid
        /// </summary>
        public ulong ItemTemplateId
        {
            get
            {
                // An unsigned field XORed with the 64-bit mask: template ID 7 is stored as
                // 0x7D7D7D7D7D7D7D7A, and XORing again restores 7.
                return (ulong)(_ItemTemplateId ^ 0x7D7D7D7D7D7D7D7D);
            }
            set
            {
                // The (ulong) cast does nothing here; values above long.MaxValue are stored like
                // any other, since no signed conversion is involved.
                _ItemTemplateId = (ulong)((ulong)value ^ 0x7D7D7D7D7D7D7D7D);
            }
        }

        /// <summary>
        /// 条目Index
        /// </summary>
        public int ItemIndex
        {
            get
            {
                return (int)(_ItemIndex ^ 0x7D7D7D7D);
            }
            set
            {
                _ItemIndex = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 交易变位值
        /// </summary>
        public int NowValue
        {
            get
            {
                // Both value fields use the 32-bit mask, so each is limited to the int range on
                // input.
                return (int)(_NowValue ^ 0x7D7D7D7D);
            }
            set
            {
                _NowValue = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 交易前变位值
        /// </summary>
        public int OldValue
        {
            get
            {
                return (int)(_OldValue ^ 0x7D7D7D7D);
            }
            set
            {
                _OldValue = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// The positional layout is: 0 class code, 1 type, 2 template ID, 3 item index, 4 current
        /// value, 5 previous value; at least six elements are required.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            Type = System.Convert.ToInt32(obj[1]);
            // ToUInt64 throws OverflowException for a negative source value, so only non-negative
            // template IDs are accepted.
            ItemTemplateId = System.Convert.ToUInt64(obj[2]);
            ItemIndex = System.Convert.ToInt32(obj[3]);
            NowValue = System.Convert.ToInt32(obj[4]);
            OldValue = System.Convert.ToInt32(obj[5]);

        }

    }

}
