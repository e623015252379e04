/*
 * Holds one hunt record parsed from a twenty-one-slot positional array: scalar ints masked with
 * 2105376125, eight ulong timestamps masked with XOR_BIT64, three masked int arrays, and two
 * object arrays built by MsgPackHelper.ParseArrayList. The int arrays are masked element by
 * element. Each setter keeps the array it is given and XORs its elements in place, while each
 * getter builds and returns a fresh unmasked copy, so edits to a returned array never reach stored
 * state. Parse assigns slots strictly by index.
 */
namespace ZALDENEX.Net
{
    public class RocHunt : IMsgPack
    {
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        private int _ClassCode;
        public int ClassCode
        {
            get { return _ClassCode ^ 2105376125; }
            set { _ClassCode = value ^ 2105376125; }
        }

        private int _HuntId;
        public int HuntId
        {
            get { return _HuntId ^ 2105376125; }
            set { _HuntId = value ^ 2105376125; }
        }

        /// <summary>
        /// Null until CompleteCardIdList is set, so calling the getter first throws
        /// NullReferenceException at _CompleteCardIdList.Length.
        /// </summary>
        private int[] _CompleteCardIdList;
        public int[] CompleteCardIdList
        {
            // Allocates a new array on every read and unmasks into it: a stored element s is
            // returned as s ^ 2105376125, so a stored 2105376125 reads as 0.
            get
            {
                var val = new int[_CompleteCardIdList.Length];
                for (var i = 0; i < _CompleteCardIdList.Length; i++)
                {
                    val[i] = _CompleteCardIdList[i] ^ 2105376125;
                }
                return val;
            }
            // Keeps the passed array instead of copying it, so after the set the caller's array
            // holds masked values; an element 7, for example, becomes 7 ^ 2105376125. A null value
            // throws NullReferenceException at value.Length, and an empty array is stored without
            // any looping.
            set
            {
                _CompleteCardIdList = value;
                for (var i = 0; i < value.Length; i++)
                {
                    _CompleteCardIdList[i] = _CompleteCardIdList[i] ^ 2105376125;
                }
            }
        }

        private int _CompleteCardTotal;
        public int CompleteCardTotal
        {
            get { return _CompleteCardTotal ^ 2105376125; }
            set { _CompleteCardTotal = value ^ 2105376125; }
        }

        /// <summary>
        /// Uses the same scheme as CompleteCardIdList: the setter masks the given array in place
        /// and keeps it, and the getter returns a fresh unmasked copy.
        /// </summary>
        private int[] _RareCardIdList;
        public int[] RareCardIdList
        {
            get
            {
                var val = new int[_RareCardIdList.Length];
                for (var i = 0; i < _RareCardIdList.Length; i++)
                {
                    val[i] = _RareCardIdList[i] ^ 2105376125;
                }
                return val;
            }
            set
            {
                _RareCardIdList = value;
                for (var i = 0; i < value.Length; i++)
                {
                    _RareCardIdList[i] = _RareCardIdList[i] ^ 2105376125;
                }
            }
        }

        /// <summary>
        /// Uses the same scheme again. Each indexed access such as RareSpCardIdList[i] copies the
        /// whole array first, so a loop over the property does that copy once per element.
        /// </summary>
        private int[] _RareSpCardIdList;
        public int[] RareSpCardIdList
        {
            get
            {
                var val = new int[_RareSpCardIdList.Length];
                for (var i = 0; i < _RareSpCardIdList.Length; i++)
                {
                    val[i] = _RareSpCardIdList[i] ^ 2105376125;
                }
                return val;
            }
            set
            {
                _RareSpCardIdList = value;
                for (var i = 0; i < value.Length; i++)
                {
                    _RareSpCardIdList[i] = _RareSpCardIdList[i] ^ 2105376125;
                }
            }
        }

        /// <summary>
        /// An untouched backing field is 0, so the getter returns XOR_BIT64. After a set to 0, the
        /// field holds XOR_BIT64 and the getter returns 0.
        /// </summary>
        private ulong _DatetimeStart;
        public ulong DatetimeStart
        {
            get { return _DatetimeStart ^ XOR_BIT64; }
            set { _DatetimeStart = value ^ XOR_BIT64; }
        }

        private ulong _DatetimeEnd;
        public ulong DatetimeEnd
        {
            get { return _DatetimeEnd ^ XOR_BIT64; }
            set { _DatetimeEnd = value ^ XOR_BIT64; }
        }

        public RocHuntTicker[] TickerList
        {
            get;
            protected set;
        }

        private int _IsSetMovie;
        public int IsSetMovie
        {
            get { return _IsSetMovie ^ 2105376125; }
            set { _IsSetMovie = value ^ 2105376125; }
        }

        private ulong _MovieDatetimeStart;
        public ulong MovieDatetimeStart
        {
            get { return _MovieDatetimeStart ^ XOR_BIT64; }
            set { _MovieDatetimeStart = value ^ XOR_BIT64; }
        }

        private ulong _MovieDatetimeEnd;
        public ulong MovieDatetimeEnd
        {
            get { return _MovieDatetimeEnd ^ XOR_BIT64; }
            set { _MovieDatetimeEnd = value ^ XOR_BIT64; }
        }

        private int _MultiticketActive;
        public int MultiticketActive
        {
            get { return _MultiticketActive ^ 2105376125; }
            set { _MultiticketActive = value ^ 2105376125; }
        }

        private ulong _MultiticketDatetimeStart;
        public ulong MultiticketDatetimeStart
        {
            get { return _MultiticketDatetimeStart ^ XOR_BIT64; }
            set { _MultiticketDatetimeStart = value ^ XOR_BIT64; }
        }

        private ulong _MultiticketDatetimeEnd;
        public ulong MultiticketDatetimeEnd
        {
            get { return _MultiticketDatetimeEnd ^ XOR_BIT64; }
            set { _MultiticketDatetimeEnd = value ^ XOR_BIT64; }
        }

        private int _MultiticketCardswapId;
        public int MultiticketCardswapId
        {
            get { return _MultiticketCardswapId ^ 2105376125; }
            set { _MultiticketCardswapId = value ^ 2105376125; }
        }

        private ulong _HuntfeverStartDatetime;
        public ulong HuntfeverStartDatetime
        {
            get { return _HuntfeverStartDatetime ^ XOR_BIT64; }
            set { _HuntfeverStartDatetime = value ^ XOR_BIT64; }
        }

        private ulong _HuntfeverEndDatetime;
        public ulong HuntfeverEndDatetime
        {
            get { return _HuntfeverEndDatetime ^ XOR_BIT64; }
            set { _HuntfeverEndDatetime = value ^ XOR_BIT64; }
        }

        private int _HuntfeverEffectShowed;
        public int HuntfeverEffectShowed
        {
            get { return _HuntfeverEffectShowed ^ 2105376125; }
            set { _HuntfeverEffectShowed = value ^ 2105376125; }
        }

        private int _HuntfeverGauge;
        public int HuntfeverGauge
        {
            get { return _HuntfeverGauge ^ 2105376125; }
            set { _HuntfeverGauge = value ^ 2105376125; }
        }

        public RocHuntPlayLimit[] PlayLimitList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Convert.ToUInt64 throws OverflowException for a negative value in any timestamp slot (6,
        /// 7, 10, 11, 13, 14, 16 or 17), and Convert.ToInt32 does the same for an int slot beyond
        /// int range.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            HuntId = System.Convert.ToInt32(obj[1]);
            // Slots 2, 4 and 5 are cast with "as object[]". The array ParseToPrimitiveArray
            // returns is handed to the masking setter, which XORs that same array in place.
            CompleteCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[2] as object[]);
            CompleteCardTotal = System.Convert.ToInt32(obj[3]);
            RareCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[4] as object[]);
            RareSpCardIdList = MsgPackHelper.ParseToPrimitiveArray<int>(obj[5] as object[]);
            DatetimeStart = System.Convert.ToUInt64(obj[6]);
            DatetimeEnd = System.Convert.ToUInt64(obj[7]);
            TickerList = MsgPackHelper.ParseArrayList<RocHuntTicker>(obj[8] as object[]);
            IsSetMovie = System.Convert.ToInt32(obj[9]);
            MovieDatetimeStart = System.Convert.ToUInt64(obj[10]);
            MovieDatetimeEnd = System.Convert.ToUInt64(obj[11]);
            MultiticketActive = System.Convert.ToInt32(obj[12]);
            MultiticketDatetimeStart = System.Convert.ToUInt64(obj[13]);
            MultiticketDatetimeEnd = System.Convert.ToUInt64(obj[14]);
            MultiticketCardswapId = System.Convert.ToInt32(obj[15]);
            HuntfeverStartDatetime = System.Convert.ToUInt64(obj[16]);
            HuntfeverEndDatetime = System.Convert.ToUInt64(obj[17]);
            HuntfeverEffectShowed = System.Convert.ToInt32(obj[18]);
            HuntfeverGauge = System.Convert.ToInt32(obj[19]);
            // Slot 20 is the last one read, so the input needs at least twenty-one elements. A
            // shorter input throws IndexOutOfRangeException partway, leaving earlier properties
            // already assigned.
            PlayLimitList = MsgPackHelper.ParseArrayList<RocHuntPlayLimit>(obj[20] as object[]);
        }
    }
}
