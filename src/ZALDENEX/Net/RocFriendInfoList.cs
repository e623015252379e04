/*
 * Reads a four-slot array into plain, unmasked auto-properties: three ints, then slot 3 cast to
 * object[] and passed to MsgPackHelper.ParseArrayList to build RocFriendInfo entries.
 * FriendTotalCount comes from its own slot and is not checked against the array length.
 */
namespace ZALDENEX.Net
{
    public class RocFriendInfoList : IMsgPack
    {
        public int ClassCode
        {
            get;
            protected set;
        }

        public int TargetPlayerId
        {
            get;
            protected set;
        }

        public int FriendTotalCount
        {
            get;
            protected set;
        }

        public RocFriendInfo[] FriendInfoList
        {
            get;
            protected set;
        }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            TargetPlayerId = System.Convert.ToInt32(obj[1]);
            FriendTotalCount = System.Convert.ToInt32(obj[2]);
            FriendInfoList = MsgPackHelper.ParseArrayList<RocFriendInfo>(obj[3] as object[]);
        }
    }
}
