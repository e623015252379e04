/*
 * Holds masked ints for the class code, total count, cheer point and cheer count, plus a RocFriend
 * array built from slot 2 by MsgPackHelper.ParseArrayList, where each element parses its own
 * nineteen slots. FriendTotalCount comes from slot 1 and is not derived from the array length, so
 * the two values can differ.
 */
namespace ZALDENEX.Net
{
    public class RocFriendList : IMsgPack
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

        private int _FriendTotalCount;
        public int FriendTotalCount
        {
            get { return _FriendTotalCount ^ 2105376125; }
            set { _FriendTotalCount = value ^ 2105376125; }
        }

        public RocFriend[] FriendList
        {
            get;
            protected set;
        }

        /// <summary>
        /// Here FriendCheerPoint is a single masked int, whereas RocFriendCheerResult and
        /// RocFriendConsumePointResult expose a property of the same name as a RocValueInfo array.
        /// </summary>
        private int _FriendCheerPoint;
        public int FriendCheerPoint
        {
            get { return _FriendCheerPoint ^ 2105376125; }
            set { _FriendCheerPoint = value ^ 2105376125; }
        }

        private int _FriendCheerCount;
        public int FriendCheerCount
        {
            get { return _FriendCheerCount ^ 2105376125; }
            set { _FriendCheerCount = value ^ 2105376125; }
        }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            FriendTotalCount = System.Convert.ToInt32(obj[1]);
            FriendList = MsgPackHelper.ParseArrayList<RocFriend>(obj[2] as object[]);
            FriendCheerPoint = System.Convert.ToInt32(obj[3]);
            FriendCheerCount = System.Convert.ToInt32(obj[4]);
        }
    }
}
