/*
 * Holds the list of pack ID and version pairs stored in the version list file 0_v_v_0.dat. The
 * binary form is an int count followed by each item's Pack output, and only the file copy is
 * zlib-compressed.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    /// <summary>
    /// データに必要となるパック情報群のリスト
    /// </summary>
    public class SilhouetteIconPackInfoList
    {
        public const string FileName = "0_v_v_0.dat";

        public readonly List<SilhouetteIconPackInfo> Items = new List<SilhouetteIconPackInfo>();

        public void LoadFrom(string path)
        {
            LoadFrom(IO.File.ReadAllBytes(path + "/" + FileName));
        }

        /// <summary>
        /// ToBinary output is not compressed, so pass false when reloading it. Items is cleared
        /// first, so a read error partway through leaves only the items added so far.
        /// </summary>
        public void LoadFrom(byte[] data, bool bCompressed = true)
        {
            if (bCompressed) { data = ZlibStream.UncompressBuffer(data); }
            Items.Clear();
            using (MemoryStream ms = new MemoryStream(data))
            using (BinaryReader br = new BinaryReader(ms))
            {
                int itemCount = br.ReadInt32();
                for (int i = 0; i < itemCount; ++i)
                {
                    SilhouetteIconPackInfo item = new SilhouetteIconPackInfo();
                    item.Unpack(br);
                    Items.Add(item);
                }
            }
        }

        public void WriteTo(string path)
        {
            IO.File.WriteAllBytes(path + "/" + FileName, ZlibStream.CompressBuffer(ToBinary()));
        }

        public byte[] ToBinary()
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                // Example: three items take 4 bytes for the count plus 8 per item, 28 bytes in
                // all.
                bw.Write(Items.Count);
                foreach (SilhouetteIconPackInfo info in Items)
                {
                    info.Pack(bw);
                }

                return ms.ToArray();
            }
        }

        public void Dump()
        {
            foreach (SilhouetteIconPackInfo item in Items)
            {
                item.Dump();
            }
        }
    }
}
