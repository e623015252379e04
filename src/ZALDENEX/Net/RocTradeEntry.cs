// RocTradeEntry.cs
namespace ZALDENEX.Net
{
    //=================================================================
    // 交易记录
    //=================================================================
    public class RocTradeEntry : IMsgPack
    {
        // XOR 辅助表达位宽
        protected const byte XOR_BIT8 = (byte)0x7D;
        /// <summary>
        /// These are the mask byte repeated to 16, 32 and 64 bits; the 32-bit value is the literal
        /// the accessors below apply.
        /// </summary>
        protected const ushort XOR_BIT16 = (ushort)0x7D7D;
        protected const uint XOR_BIT32 = (uint)0x7D7D7D7D;
        protected const ulong XOR_BIT64 = (ulong)0x7D7D7D7D7D7D7D7D;

		//!< 类型信息类码
		private int _ClassCode;

		//!< 交易物InDex
		private int _EntryIndex;

		//!< 类型
		private int _Type;

		//!< 对象TemplateID
		private int _TemplateId;

		//!< 数量
		private int _Value;

		//!< [卡片]稀有度
		private int _CardRarity;

		//!< [卡片]个性
		private int _CardPersonality;

		//!< [卡片]重生次数
		private int _CardReincarnateCount;

		//!< [卡片]重生点数
		private int _CardReincarnatePoint;

		//!< [卡片]等级最大值
		private int _CardLevelMax;

		//!< [卡片]等级
		private int _CardLevel;

		//!< [卡片]经验值
		private int _CardExp;

		//!< [卡片]增加HP
		private int _CardExtHp;

		//!< [卡片]增加MP
		private int _CardExtMp;

		//!< [卡片]增加Atk
		private int _CardExtAtk;

		//!< [卡片]增加Def
		private int _CardExtDef;

		//!< [卡片]增加Spd
		private int _CardExtSpd;

		//!< [卡片]增加Int
		private int _CardExtInt;

		//!< [卡片]Ability0
		private int _CardAbility0;

		//!< [卡片]Ability1
		private int _CardAbility1;

		//!< [卡片]Ability2
		private int _CardAbility2;

		//!< 抽卡过内容
		private int _UsedColosseum;

        /// <summary>
        /// Backing fields start at zero, and zero XORed with the mask is 0x7D7D7D7D, so any
        /// property read before Parse or its setter returns 2105376125, not 0.
        /// </summary>
        public RocTradeEntry()
        {

        }

        /// <summary>
        /// 类型信息类码
        /// </summary>
        public int ClassCode
        {
            get
            {
                // XOR is its own inverse, so applying the mask the setter used restores the value;
                // the field itself never holds the plain number.
                return (int)(_ClassCode ^ 0x7D7D7D7D);
            }
            set
            {
                // The value is viewed as uint, XORed with the mask and cast back in the default
                // unchecked context, so negative inputs survive. For example, 1 is stored as
                // 0x7D7D7D7C.
                _ClassCode = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 交易物InDex
        /// </summary>
        public int EntryIndex
        {
            get
            {
                // The getter works on the signed field directly; int XOR int stays int, so the
                // outer cast changes nothing.
                return (int)(_EntryIndex ^ 0x7D7D7D7D);
            }
            set
            {
                _EntryIndex = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 类型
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
        /// 对象TemplateID
        /// </summary>
        public int TemplateId
        {
            get
            {
                return (int)(_TemplateId ^ 0x7D7D7D7D);
            }
            set
            {
                _TemplateId = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Value
        {
            get
            {
                return (int)(_Value ^ 0x7D7D7D7D);
            }
            set
            {
                // For example, a quantity of 5 (0x05) becomes 0x7D7D7D78, since 0x05 XOR 0x7D is
                // 0x78 and the upper three bytes are 0 XOR 0x7D.
                _Value = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]稀有度
        /// </summary>
        public int CardRarity
        {
            get
            {
                return (int)(_CardRarity ^ 0x7D7D7D7D);
            }
            set
            {
                // Each byte is flipped on its own: 0x12345678 is stored as 0x6F492B05, because
                // 0x12, 0x34, 0x56 and 0x78 XOR 0x7D give 0x6F, 0x49, 0x2B and 0x05.
                _CardRarity = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]个性
        /// </summary>
        public int CardPersonality
        {
            get
            {
                return (int)(_CardPersonality ^ 0x7D7D7D7D);
            }
            set
            {
                // Every int, including int.MinValue and int.MaxValue, round-trips exactly, since
                // XOR with a fixed mask maps 32-bit values one to one.
                _CardPersonality = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]重生次数
        /// </summary>
        public int CardReincarnateCount
        {
            get
            {
                return (int)(_CardReincarnateCount ^ 0x7D7D7D7D);
            }
            set
            {
                _CardReincarnateCount = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]重生点数
        /// </summary>
        public int CardReincarnatePoint
        {
            get
            {
                return (int)(_CardReincarnatePoint ^ 0x7D7D7D7D);
            }
            set
            {
                _CardReincarnatePoint = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]等级最大值
        /// </summary>
        public int CardLevelMax
        {
            get
            {
                return (int)(_CardLevelMax ^ 0x7D7D7D7D);
            }
            set
            {
                _CardLevelMax = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]等级
        /// </summary>
        public int CardLevel
        {
            get
            {
                return (int)(_CardLevel ^ 0x7D7D7D7D);
            }
            set
            {
                // For example, level 50 (0x32) is stored as 0x7D7D7D4F; the getter XORs 0x4F with
                // 0x7D to get 0x32 again.
                _CardLevel = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]经验值
        /// </summary>
        public int CardExp
        {
            get
            {
                return (int)(_CardExp ^ 0x7D7D7D7D);
            }
            set
            {
                // For example, 1000 (0x000003E8) is stored as 0x7D7D7E95: 0x03 becomes 0x7E and
                // 0xE8 becomes 0x95.
                _CardExp = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加HP
        /// </summary>
        public int CardExtHp
        {
            get
            {
                return (int)(_CardExtHp ^ 0x7D7D7D7D);
            }
            set
            {
                // For example, -10 (0xFFFFFFF6 as uint) is stored as 0x8282828B, a negative int;
                // XORing again gives 0xFFFFFFF6, which casts back to -10.
                _CardExtHp = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加MP
        /// </summary>
        public int CardExtMp
        {
            get
            {
                return (int)(_CardExtMp ^ 0x7D7D7D7D);
            }
            set
            {
                _CardExtMp = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加Atk
        /// </summary>
        public int CardExtAtk
        {
            get
            {
                return (int)(_CardExtAtk ^ 0x7D7D7D7D);
            }
            set
            {
                _CardExtAtk = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加Def
        /// </summary>
        public int CardExtDef
        {
            get
            {
                return (int)(_CardExtDef ^ 0x7D7D7D7D);
            }
            set
            {
                _CardExtDef = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加Spd
        /// </summary>
        public int CardExtSpd
        {
            get
            {
                return (int)(_CardExtSpd ^ 0x7D7D7D7D);
            }
            set
            {
                _CardExtSpd = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]增加Int
        /// </summary>
        public int CardExtInt
        {
            get
            {
                return (int)(_CardExtInt ^ 0x7D7D7D7D);
            }
            set
            {
                _CardExtInt = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]Ability0
        /// </summary>
        public int CardAbility0
        {
            get
            {
                // Each property reads and writes only its own backing field, so setting one never
                // changes what another returns.
                return (int)(_CardAbility0 ^ 0x7D7D7D7D);
            }
            set
            {
                _CardAbility0 = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]Ability1
        /// </summary>
        public int CardAbility1
        {
            get
            {
                return (int)(_CardAbility1 ^ 0x7D7D7D7D);
            }
            set
            {
                _CardAbility1 = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// [卡片]Ability2
        /// </summary>
        public int CardAbility2
        {
            get
            {
                return (int)(_CardAbility2 ^ 0x7D7D7D7D);
            }
            set
            {
                _CardAbility2 = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// 抽卡过内容
        /// </summary>
        public int UsedColosseum
        {
            get
            {
                return (int)(_UsedColosseum ^ 0x7D7D7D7D);
            }
            set
            {
                _UsedColosseum = (int)((uint)value ^ 0x7D7D7D7D);
            }
        }

        /// <summary>
        /// Fills every property from a positional array in declaration order, from ClassCode at
        /// index 0 to UsedColosseum at 21. The array needs at least 22 elements; otherwise an
        /// IndexOutOfRangeException is thrown partway, after the earlier properties are already
        /// set. Each value goes through its setter, so it is masked on the way in.
        /// </summary>
        public void Parse(object[] obj)
        {
            // Convert.ToInt32 accepts whichever boxed numeric or convertible type the decoder
            // produced, returns 0 for null, and throws OverflowException for values outside the
            // int range.
            ClassCode = System.Convert.ToInt32(obj[0]);
            EntryIndex = System.Convert.ToInt32(obj[1]);
            Type = System.Convert.ToInt32(obj[2]);
            TemplateId = System.Convert.ToInt32(obj[3]);
            Value = System.Convert.ToInt32(obj[4]);
            CardRarity = System.Convert.ToInt32(obj[5]);
            CardPersonality = System.Convert.ToInt32(obj[6]);
            CardReincarnateCount = System.Convert.ToInt32(obj[7]);
            CardReincarnatePoint = System.Convert.ToInt32(obj[8]);
            CardLevelMax = System.Convert.ToInt32(obj[9]);
            CardLevel = System.Convert.ToInt32(obj[10]);
            CardExp = System.Convert.ToInt32(obj[11]);
            CardExtHp = System.Convert.ToInt32(obj[12]);
            CardExtMp = System.Convert.ToInt32(obj[13]);
            CardExtAtk = System.Convert.ToInt32(obj[14]);
            CardExtDef = System.Convert.ToInt32(obj[15]);
            CardExtSpd = System.Convert.ToInt32(obj[16]);
            CardExtInt = System.Convert.ToInt32(obj[17]);
            CardAbility0 = System.Convert.ToInt32(obj[18]);
            CardAbility1 = System.Convert.ToInt32(obj[19]);
            CardAbility2 = System.Convert.ToInt32(obj[20]);
            // Elements after index 21 are ignored.
            UsedColosseum = System.Convert.ToInt32(obj[21]);

        }

    }

}
