/*
 * Parses a four-slot entry: a masked int class code and hunt id, an image URL decoded from UTF-8
 * bytes into a plain string, and an end date masked with XOR_BIT64.
 */
using System.Text;

namespace ZALDENEX.Net
{
    public class RocHuntBanner : IMsgPack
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

        private int _HuntId;
        public int HuntId
        {
            get { return _HuntId ^ 2105376125; }
            set { _HuntId = value ^ 2105376125; }
        }

        public string ImgUrl
        {
            get;
            protected set;
        }

        private ulong _EndDate;
        public ulong EndDate
        {
            get { return _EndDate ^ XOR_BIT64; }
            set { _EndDate = value ^ XOR_BIT64; }
        }

        /// <summary>
        /// Slot 2 must be a byte array. Otherwise "as byte[]" gives null and GetString throws
        /// ArgumentNullException after ClassCode and HuntId are already set.
        /// </summary>
        public void Parse(object[] obj)
        {
            ClassCode = System.Convert.ToInt32(obj[0]);
            HuntId = System.Convert.ToInt32(obj[1]);
            ImgUrl = System.Text.Encoding.UTF8.GetString(obj[2] as byte[]);
            EndDate = System.Convert.ToUInt64(obj[3]);
        }
    }
}
