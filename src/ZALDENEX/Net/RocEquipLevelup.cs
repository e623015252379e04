/*
 * Parses a seven-slot positional array holding a class code, a base and a sacrifice list of
 * RocEquip records, a RocValueInfo list and three further ints. Scalar ints are XOR-masked in
 * storage as in RocEquip, while the three arrays are stored as MsgPackHelper.ParseArrayList
 * returns them. Each RocEquip element parses its own ten slots.
 */
namespace ZALDENEX.Net
{
    public class RocEquipLevelup : IMsgPack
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

        public RocEquip[] BaseEquipList
        {
            get;
            protected set;
        }

        private int _CntSuccess;
        public int CntSuccess
        {
            get { return _CntSuccess ^ 2105376125; }
            set { _CntSuccess = value ^ 2105376125; }
        }

        public RocValueInfo[] LevelupKit
        {
            get;
            protected set;
        }

        public RocEquip[] SacrificeEquipList
        {
            get;
            protected set;
        }

        private int _NowEquip;
        public int NowEquip
        {
            get { return _NowEquip ^ 2105376125; }
            set { _NowEquip = value ^ 2105376125; }
        }

        private int _NowGp;
        public int NowGp
        {
            get { return _NowGp ^ 2105376125; }
            set { _NowGp = value ^ 2105376125; }
        }

        /// <summary>
        /// Slots 1, 3 and 4 are cast with "as object[]", so a slot holding any other type reaches
        /// ParseArrayList as null. The index order here must match the input layout.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            BaseEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[1] as object[]);
            CntSuccess = System.Convert.ToInt32(obj[2]);
            LevelupKit = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
            SacrificeEquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[4] as object[]);
            NowEquip = System.Convert.ToInt32(obj[5]);
            NowGp = System.Convert.ToInt32(obj[6]);
        }
    }
}
