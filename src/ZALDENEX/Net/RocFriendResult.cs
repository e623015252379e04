/*
 * Holds seven positional slots: masked ints for class code, target id, new flag and state, a plain
 * UTF-8 online id, and two ulong timestamps masked with XOR_BIT64. Each getter XORs the stored
 * field with the same constant its setter used, so a set followed by a get returns the input
 * unchanged.
 */
using System.Text;

namespace ZALDENEX.Net
{
    public class RocFriendResult : IMsgPack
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

        private int _IsNew;
        public int IsNew
        {
            get { return _IsNew ^ 2105376125; }
            set { _IsNew = value ^ 2105376125; }
        }

        private int _State;
        public int State
        {
            get { return _State ^ 2105376125; }
            set { _State = value ^ 2105376125; }
        }

        private ulong _RegisterDate;
        public ulong RegisterDate
        {
            get { return _RegisterDate ^ XOR_BIT64; }
            set { _RegisterDate = value ^ XOR_BIT64; }
        }

        private ulong _CompletionDate;
        public ulong CompletionDate
        {
            get { return _CompletionDate ^ XOR_BIT64; }
            set { _CompletionDate = value ^ XOR_BIT64; }
        }

        /// <summary>
        /// Needs at least seven elements. Slot 2 must be a byte array, or UTF8.GetString throws
        /// ArgumentNullException after slots 0 and 1 are already stored, and a negative value in
        /// slot 5 or 6 makes Convert.ToUInt64 throw OverflowException.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            IsNew = System.Convert.ToInt32(obj[3]);
            State = System.Convert.ToInt32(obj[4]);
            RegisterDate = System.Convert.ToUInt64(obj[5]);
            CompletionDate = System.Convert.ToUInt64(obj[6]);
        }
    }
}
