/*
 * Parse reads a masked class code from slot 0, then builds two typed arrays from slots 1 and 2
 * through MsgPackHelper.ParseArrayList, RocValueInfo elements first and RocPresentInfo elements
 * second. The class code getter XORs the stored field with 2105376125, so it reads 2105376125
 * until Parse or the setter runs.
 */
namespace ZALDENEX.Net
{
    public class RocFriendConsumePointResult : IMsgPack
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

        public RocValueInfo[] FriendCheerPoint
        {
            get;
            protected set;
        }

        public RocPresentInfo[] PresentInfoList
        {
            get;
            protected set;
        }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            FriendCheerPoint = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[1] as object[]);
            PresentInfoList = MsgPackHelper.ParseArrayList<RocPresentInfo>(obj[2] as object[]);
        }
    }
}
