/*
 * Holds one friend entry decoded from a nineteen-slot positional array. Parse converts the numeric
 * slots with Convert and decodes the three string slots from UTF-8 bytes. Ints are stored
 * XOR-masked with 2105376125 and the four ulong timestamps with XOR_BIT64, and each getter undoes
 * the mask on read, while the strings are plain auto-properties. Slot indices form the layout
 * contract, so adding or moving a field means shifting every later index.
 */
using System.Text;

namespace ZALDENEX.Net
{
    public class RocFriend : IMsgPack
    {
        protected const byte XOR_BIT8 = 0x7D;
        protected const ushort XOR_BIT16 = 0x7D7D;
        protected const uint XOR_BIT32 = 0x7D7D7D7D;
        protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;

        /// <summary>
        /// The backing fields start at 0, so a fresh instance returns 2105376125 for every int
        /// property and XOR_BIT64 for every ulong property, not zero.
        /// </summary>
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

        private int _TargetPlayerIcon;
        public int TargetPlayerIcon
        {
            get { return _TargetPlayerIcon ^ 2105376125; }
            set { _TargetPlayerIcon = value ^ 2105376125; }
        }

        public string TargetPlayerName
        {
            get;
            protected set;
        }

        private int _TargetLevel;
        public int TargetLevel
        {
            get { return _TargetLevel ^ 2105376125; }
            set { _TargetLevel = value ^ 2105376125; }
        }

        private int _TargetNowFriend;
        public int TargetNowFriend
        {
            get { return _TargetNowFriend ^ 2105376125; }
            set { _TargetNowFriend = value ^ 2105376125; }
        }

        public string TargetOnlineId
        {
            get;
            protected set;
        }

        public string Text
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

        private int _IsCheer;
        public int IsCheer
        {
            get { return _IsCheer ^ 2105376125; }
            set { _IsCheer = value ^ 2105376125; }
        }

        private int _IsCheered;
        public int IsCheered
        {
            get { return _IsCheered ^ 2105376125; }
            set { _IsCheered = value ^ 2105376125; }
        }

        private int _State;
        public int State
        {
            get { return _State ^ 2105376125; }
            set { _State = value ^ 2105376125; }
        }

        /// <summary>
        /// Stored as value ^ XOR_BIT64, so an assigned 0 is held as XOR_BIT64 itself and reads back
        /// as 0.
        /// </summary>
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

        private int _CheerCount;
        public int CheerCount
        {
            get { return _CheerCount ^ 2105376125; }
            set { _CheerCount = value ^ 2105376125; }
        }

        private ulong _CheerUpdateDate;
        public ulong CheerUpdateDate
        {
            get { return _CheerUpdateDate ^ XOR_BIT64; }
            set { _CheerUpdateDate = value ^ XOR_BIT64; }
        }

        private int _PresentHuntCount;
        public int PresentHuntCount
        {
            get { return _PresentHuntCount ^ 2105376125; }
            set { _PresentHuntCount = value ^ 2105376125; }
        }

        private ulong _PresentHuntUpdateDate;
        public ulong PresentHuntUpdateDate
        {
            get { return _PresentHuntUpdateDate ^ XOR_BIT64; }
            set { _PresentHuntUpdateDate = value ^ XOR_BIT64; }
        }

        private int _TargetChatDisabled;
        public int TargetChatDisabled
        {
            get { return _TargetChatDisabled ^ 2105376125; }
            set { _TargetChatDisabled = value ^ 2105376125; }
        }

        /// <summary>
        /// Needs at least nineteen elements. Convert.ToInt32 turns a null slot into 0, but a number
        /// too large for an int throws OverflowException, and Convert.ToUInt64 throws the same
        /// exception for a negative timestamp.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            TargetPlayerIcon = System.Convert.ToInt32(obj[2]);
            // Slots 3, 6 and 7 must hold byte arrays. For any other value "as byte[]" gives null,
            // Encoding.UTF8.GetString then throws ArgumentNullException, and Parse stops with
            // slots 0 to 2 already assigned.
            TargetPlayerName = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
            TargetLevel = System.Convert.ToInt32(obj[4]);
            TargetNowFriend = System.Convert.ToInt32(obj[5]);
            TargetOnlineId = System.Text.Encoding.UTF8.GetString(obj[6] as byte[]);
            Text = System.Text.Encoding.UTF8.GetString(obj[7] as byte[]);
            IsNew = System.Convert.ToInt32(obj[8]);
            IsCheer = System.Convert.ToInt32(obj[9]);
            IsCheered = System.Convert.ToInt32(obj[10]);
            State = System.Convert.ToInt32(obj[11]);
            RegisterDate = System.Convert.ToUInt64(obj[12]);
            CompletionDate = System.Convert.ToUInt64(obj[13]);
            CheerCount = System.Convert.ToInt32(obj[14]);
            CheerUpdateDate = System.Convert.ToUInt64(obj[15]);
            PresentHuntCount = System.Convert.ToInt32(obj[16]);
            PresentHuntUpdateDate = System.Convert.ToUInt64(obj[17]);
            TargetChatDisabled = System.Convert.ToInt32(obj[18]);
        }
    }
}
