/*
 * Parse fills a plain class code and four typed arrays, taken from slots 1 to 4 through
 * MsgPackHelper.ParseArrayList, with no masking. IsAutoSelled then inspects the DeleteIndex array
 * with LINQ.
 */
using System.Linq;

namespace ZALDENEX.Net
{
    public class RocGainPresentInfo : IMsgPack
    {
        public int ClassCode
        {
            get;
            protected set;
        }

        public RocIndexInfo[] DeleteIndex
        {
            get;
            protected set;
        }

        public RocItem[] AddItemList
        {
            get;
            protected set;
        }

        public RocValueInfo[] AddPointList
        {
            get;
            protected set;
        }

        public RocPointInfo[] TotalPointList
        {
            get;
            protected set;
        }

        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            DeleteIndex = MsgPackHelper.ParseArrayList<RocIndexInfo>(obj[1] as object[]);
            AddItemList = MsgPackHelper.ParseArrayList<RocItem>(obj[2] as object[]);
            AddPointList = MsgPackHelper.ParseArrayList<RocValueInfo>(obj[3] as object[]);
            TotalPointList = MsgPackHelper.ParseArrayList<RocPointInfo>(obj[4] as object[]);
        }

        /// <summary>
        /// True only when DeleteIndex has at least one entry whose Type equals 2: entries with
        /// Types 1 and 2 give true, and an empty array gives false. DeleteIndex is null until Parse
        /// runs, so reading this property first throws NullReferenceException.
        /// </summary>
        public bool IsAutoSelled
        {
            get
            {
                if (DeleteIndex.Length <= 0)
                    return false;
                return DeleteIndex.Any(i => i.Type == 2);
            }
        }
    }
}
