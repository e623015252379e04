/*
 * Holds one equipment record read from a positional object array: Parse copies ten slots, in a
 * fixed index order, into properties whose backing fields are kept XOR-masked. Each int setter
 * stores value ^ 2105376125 and each getter XORs again, which returns the original value because
 * applying the same XOR twice cancels out. The ulong RegisterDate uses XOR_BIT64 the same way.
 * Slot order in Parse is the layout of the input, so reordering lines changes which value lands in
 * which property.
 */
namespace ZALDENEX.Net
{
    public class RocEquip : IMsgPack
    {
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// Before any set this field is 0, so ClassCode reads back as 2105376125 rather than 0. The
        /// same holds for every masked int here, and an untouched RegisterDate reads as XOR_BIT64.
        /// </summary>
        private int _ClassCode;
        public int ClassCode
        {
            get { return _ClassCode ^ 2105376125; }
            set { _ClassCode = value ^ 2105376125; }
        }

        private int _EquipTemplateId;
        public int EquipTemplateId
        {
            get { return _EquipTemplateId ^ 2105376125; }
            set { _EquipTemplateId = value ^ 2105376125; }
        }

        private int _EquipIndex;
        public int EquipIndex
        {
            get { return _EquipIndex ^ 2105376125; }
            set { _EquipIndex = value ^ 2105376125; }
        }

        private int _LevelMax;
        public int LevelMax
        {
            get { return _LevelMax ^ 2105376125; }
            set { _LevelMax = value ^ 2105376125; }
        }

        private int _Level;
        public int Level
        {
            get { return _Level ^ 2105376125; }
            set { _Level = value ^ 2105376125; }
        }

        private ulong _RegisterDate;
        public ulong RegisterDate
        {
            get { return _RegisterDate ^ XOR_BIT64; }
            set { _RegisterDate = value ^ XOR_BIT64; }
        }

        private int _IsEquippedCard;
        public int IsEquippedCard
        {
            get { return _IsEquippedCard ^ 2105376125; }
            set { _IsEquippedCard = value ^ 2105376125; }
        }

        private int _IsEquippedCardIndex;
        public int IsEquippedCardIndex
        {
            get { return _IsEquippedCardIndex ^ 2105376125; }
            set { _IsEquippedCardIndex = value ^ 2105376125; }
        }

        private int _Favorite;
        public int Favorite
        {
            get { return _Favorite ^ 2105376125; }
            set { _Favorite = value ^ 2105376125; }
        }

        private int _IsNew;
        public int IsNew
        {
            get { return _IsNew ^ 2105376125; }
            set { _IsNew = value ^ 2105376125; }
        }

        /// <summary>
        /// Expects at least ten elements, or it throws IndexOutOfRangeException. A slot Convert
        /// cannot fit into an int, such as a number above int.MaxValue, throws OverflowException
        /// and leaves earlier properties already assigned.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            EquipTemplateId = System.Convert.ToInt32(obj[1]);
            EquipIndex = System.Convert.ToInt32(obj[2]);
            LevelMax = System.Convert.ToInt32(obj[3]);
            Level = System.Convert.ToInt32(obj[4]);
            RegisterDate = System.Convert.ToUInt64(obj[5]);
            IsEquippedCard = System.Convert.ToInt32(obj[6]);
            IsEquippedCardIndex = System.Convert.ToInt32(obj[7]);
            Favorite = System.Convert.ToInt32(obj[8]);
            IsNew = System.Convert.ToInt32(obj[9]);
        }
    }
}
