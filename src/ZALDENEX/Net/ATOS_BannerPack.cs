/*
 * Uses the same storage scheme as the attribute icon classes, for banner packs: a compressed list
 * file of ID and Version pairs, a compressed per-ID info file listing image names, and an
 * uncompressed pack format that carries each image's bytes. BannerPackData.WriteTo(rootDir, path)
 * writes the image files and then the info file, so one call stores both. Each Pack or PackEx has
 * an Unpack or UnpackEx that must read the same fields in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class BannerPackInfo
    {
        public BannerPackInfo(int id, int version)
        {
            ID = id;
            Version = version;
        }

        public BannerPackInfo()
        {

        }

        public int ID { get; protected set; }
        public int Version { get; protected set; }

        public virtual void Pack(BinaryWriter writer)
        {
            writer.Write(ID);
            writer.Write(Version);
        }

        public virtual void Unpack(BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();
        }

        public void Dump()
        {
            string text = string.Empty;
            text += "ID      : " + ID + "\n";
            text += "Version : " + Version + "\n";
            Debug.Log(text);
        }
    }

    public class BannerPackInfoList
    {
        /// <summary>
        /// Matches AttributeIconPackInfoList.FileName, so the two lists must be kept in separate
        /// directories.
        /// </summary>
        public const string FileName = "0_v_v_0.dat";

        public readonly List<BannerPackInfo> Items = new List<BannerPackInfo>();

        public BannerPackInfoList()
        {

        }

        public void LoadFrom(string path)
        {
            LoadFrom(ZALDENEX.IO.File.ReadAllBytes(path + "/" + FileName));
        }

        /// <summary>
        /// Always inflates, with no flag for bytes that are already inflated. Items is cleared
        /// first, so a count of zero or below leaves it empty.
        /// </summary>
        public void LoadFrom(byte[] data)
        {
            data = ZlibStream.UncompressBuffer(data);

            Items.Clear();

            using (var mem = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(mem))
                {
                    var count = reader.ReadInt32();

                    for (int i = 0; i < count; ++i)
                    {
                        var info = new BannerPackInfo();
                        info.Unpack(reader);
                        Items.Add(info);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the count-prefixed layout in memory and then compresses it; the writer is
        /// disposed before ToArray so every field has reached the stream.
        /// </summary>
        public void WriteTo(string path)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    writer.Write(Items.Count);
                    foreach (var item in Items)
                    {
                        item.Pack(writer);
                    }
                }

                ZALDENEX.IO.File.WriteAllBytes(path + "/" + FileName, ZlibStream.CompressBuffer(stream.ToArray()));
            }
        }

        public void Dump()
        {
            foreach (var item in Items)
            {
                item.Dump();
            }
        }
    }

    /// <summary>
    /// Adds image names to the ID and Version pair; the public Pack and Unpack forward to the
    /// private PackEx and UnpackEx at the end of the class.
    /// </summary>
    public class BannerPackDataInfo : BannerPackInfo
    {
        public string[] ImgIDList { get; protected set; }

        public BannerPackDataInfo()
        {
            ImgIDList = new string[0];
        }

        public override void Pack(BinaryWriter writer)
        {
            PackEx(writer);
        }

        public override void Unpack(BinaryReader reader)
        {
            UnpackEx(reader);
        }

        public const string FILE_EXTENSION = ".dat";

        /// <summary>
        /// The info file is rootDir/id with no extension, while image files carry FILE_EXTENSION;
        /// returning this allows chaining after construction.
        /// </summary>
        public BannerPackDataInfo LoadFrom(string rootDir, int id)
        {
            LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

        /// <summary>
        /// Inflates, then parses with UnpackEx. BannerPackData overrides this to read its own
        /// uncompressed layout, so LoadFrom(rootDir, id) called on one skips inflation.
        /// </summary>
        public virtual void LoadFrom(byte[] data)
        {
            data = ZlibStream.UncompressBuffer(data);

            using (MemoryStream mem = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    UnpackEx(reader);
                }
            }
        }


        public void WriteTo(string rootDir)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream))
                {
                    PackEx(writer);
                }

                ZALDENEX.IO.File.WriteAllBytes(GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(stream.ToArray()));
            }
        }

        /// <summary>
        /// Image files are removed from path and the info file from rootDir, which may be different
        /// directories; a name rejected by IsRelativeName stays on disk.
        /// </summary>
        public void DeletePackData(string rootDir, string path)
        {
            string localPath;
            foreach (string imgID in ImgIDList)
            {
                if (!IsRelativeName(imgID))
                {
                    continue;
                }
                localPath = "/" + imgID + BannerPackDataInfo.FILE_EXTENSION;
                ZALDENEX.IO.File.Delete(path + localPath);
            }

            ZALDENEX.IO.File.Delete(GetInfoDataLocalPath(rootDir));
        }

        /// <summary>
        /// For example, "top/b1" is accepted and maps to path/top/b1.dat; "..", "x/../y", an empty
        /// name and a rooted name are all rejected.
        /// </summary>
        private static bool IsRelativeName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
            {
                return false;
            }
            foreach (string part in name.Split('/', '\\'))
            {
                if (part == "..")
                {
                    return false;
                }
            }
            return true;
        }

        public string GetInfoDataLocalPath(string rootDir)
        {
            return GetLocalPath(rootDir, ID.ToString());
        }

        public static string GetLocalPath(string rootDir, string id)
        {
            return rootDir + "/" + id;
        }

        /// <summary>
        /// Writes the base pair first, then the name count and the names, so a stored file starts
        /// with the same 8 bytes as a list entry.
        /// </summary>
        private void PackEx(BinaryWriter writer)
        {
            base.Pack(writer);

            writer.Write(ImgIDList.Length);
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                writer.Write(ImgIDList[i]);
            }
        }

        private void UnpackEx(BinaryReader reader)
        {
            base.Unpack(reader);

            // The array is sized from the stored count before any name is read; a negative count
            // throws OverflowException.
            ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                ImgIDList[i] = reader.ReadString();
            }
        }
    }

    public class BannerPackData : BannerPackDataInfo
    {
        public class ABundle
        {
            public byte[] data;
        }

        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public BannerPackData()
        {

        }

        /// <summary>
        /// Image files go under path first, then WriteTo(rootDir) records ImgIDList in the info
        /// file, so if a bundle write throws, no info file is written.
        /// </summary>
        public void WriteTo(string rootDir, string path)
        {
            foreach(var data in ABundleList)
            {
                if (!IsRelativeName(data.Key))
                {
                    continue;
                }
                ZALDENEX.IO.File.WriteAllBytes(path + "/" + data.Key + FILE_EXTENSION, data.Value.data);
            }
            
            WriteTo(rootDir);
        }

        private static bool IsRelativeName(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
            {
                return false;
            }
            foreach (string part in name.Split('/', '\\'))
            {
                if (part == "..")
                {
                    return false;
                }
            }
            return true;
        }

        public override void LoadFrom(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(reader);
            }
        }

        /// <summary>
        /// Does not call base.Unpack; it sets ID and Version itself. It then clears earlier bundles
        /// and, for each item, reads a string key and a length-prefixed byte block, storing the key
        /// in ImgIDList at the same index.
        /// </summary>
        public override void Unpack(BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();

            int itemCount = reader.ReadInt32();
            ImgIDList = new string[itemCount];

            ABundleList.Clear();

            for (int i = 0; i < itemCount; ++i)
            {
                string key = reader.ReadString();

                var bundle = new ABundle();
                bundle.data = reader.ReadBytes(reader.ReadInt32());
                ImgIDList[i] = key;

                ABundleList.Add(key, bundle);
            }
        }
    }

}
