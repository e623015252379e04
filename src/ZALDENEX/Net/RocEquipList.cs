/*
 * Parse reads a masked class code from slot 0 and casts slot 1 to object[] for
 * MsgPackHelper.ParseArrayList, which builds the RocEquip array. Each element of that array parses
 * its own ten slots.
 */
namespace ZALDENEX.Net
{
    public class RocEquipList : IMsgPack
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

        public RocEquip[] EquipList
        {
            get;
            protected set;
        }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            EquipList = MsgPackHelper.ParseArrayList<RocEquip>(obj[1] as object[]);
        }
    }
}
