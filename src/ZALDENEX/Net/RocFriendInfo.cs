/*
 * Holds one friend-info record parsed from ten positional slots. Unlike the neighbouring masked
 * types, its properties are plain auto-properties with protected setters, so nothing is XOR-masked
 * and a fresh instance reads 0 and null. Only Parse and subclasses can assign them.
 */
using System.Text;


namespace ZALDENEX.Net
{
    public class RocFriendInfo : IMsgPack
    {
        public int ClassCode
        {
            get;
            protected set;
        }

        public int Index
        {
            get;
            protected set;
        }

        public int TargetPlayerId
        {
            get;
            protected set;
        }

        public string TargetPlayerName
        {
            get;
            protected set;
        }

        public int Level
        {
            get;
            protected set;
        }

        public int NowFriendCount
        {
            get;
            protected set;
        }

        public int MaxFriendCount
        {
            get;
            protected set;
        }

        public int State
        {
            get;
            protected set;
        }

        public ulong RegisterDate
        {
            get;
            protected set;
        }

        public ulong CompletionDate
        {
            get;
            protected set;
        }

        /// <summary>
        /// Slot 3 is decoded as UTF-8 and must be a byte array, or GetString throws
        /// ArgumentNullException. Slots 8 and 9 go through Convert.ToUInt64, which throws
        /// OverflowException on negative values.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            Index = System.Convert.ToInt32(obj[1]);
            TargetPlayerId = System.Convert.ToInt32(obj[2]);
            TargetPlayerName = System.Text.Encoding.UTF8.GetString(obj[3] as byte[]);
            Level = System.Convert.ToInt32(obj[4]);
            NowFriendCount = System.Convert.ToInt32(obj[5]);
            MaxFriendCount = System.Convert.ToInt32(obj[6]);
            State = System.Convert.ToInt32(obj[7]);
            RegisterDate = System.Convert.ToUInt64(obj[8]);
            CompletionDate = System.Convert.ToUInt64(obj[9]);
        }
    }
}
