/*
 * Holds six positional slots: a masked class code, target id, flag and count, a plain UTF-8 online
 * id string, and a RocValueInfo array built by MsgPackHelper.ParseArrayList. Each masked int is
 * stored as value ^ 2105376125 and restored by its getter.
 */
using System.Text;

namespace ZALDENEX.Net
{
    public class RocFriendCheerResult : IMsgPack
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

        private int _TargetPlayerId;
        public int TargetPlayerId
        {
            get { return _TargetPlayerId ^ 2105376125; }
            set { _TargetPlayerId = value ^ 2105376125; }
        }

        public string TargetOnlineId
        {
            get;
            protected set;
        }

        private int _IsCheer;
        public int IsCheer
        {
            get { return _IsCheer ^ 2105376125; }
            set { _IsCheer = value ^ 2105376125; }
        }

        private int _FriendCheerCount;
        public int FriendCheerCount
        {
            get { return _FriendCheerCount ^ 2105376125; }
            set { _FriendCheerCount = value ^ 2105376125; }
        }

        public RocValueInfo[] FriendCheerPoint
        {
            get;
            protected set;
        }

        /// <summary>
        /// Slot 2 must be a byte array. If it is null, Encoding.UTF8.GetString throws
        /// ArgumentNullException after ClassCode and TargetPlayerId are already set. Slot 5 is cast
        /// with "as object[]" before being handed to ParseArrayList.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            IsCheer = System.Convert.ToInt32(obj[3]);
            FriendCheerCount = System.Convert.ToInt32(obj[4]);
            FriendCheerPoint = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[5] as object[]);
        }
    }
}
