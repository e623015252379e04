/*
 * Reads and writes the binary files behind attribute icon packs. AttributeIconPackInfoList keeps a
 * count followed by ID and Version pairs in one zlib-compressed file under a directory.
 * AttributeIconPackDataInfo adds a list of image names and stores it compressed in a per-ID info
 * file under rootDir, while its image files live under a second path with a .dat suffix.
 * AttributeIconPackData reads an uncompressed stream in which each name is followed by its bytes,
 * and writes those bytes out as image files. It fills ImgIDList from the same keys, so the
 * inherited info writing and deletion see the same names. Each Pack has an Unpack that reads the
 * same fields in the same order, so the two must change together.
 */
using UnityEngine;
using System.Collections.Generic;

using System.IO;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class AttributeIconPackInfo
    {
        public AttributeIconPackInfo(int id, int version)
        {
            ID = id;
            Version = version;
        }

        public AttributeIconPackInfo()
        {

        }

        public int ID { get; protected set; }
        public int Version { get; protected set; }

        /// <summary>
        /// Writes ID and then Version as two little-endian 32-bit integers, 8 bytes in all; Unpack
        /// reads them back in this order.
        /// </summary>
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

    public class AttributeIconPackInfoList
    {
        /// <summary>
        /// BannerPackInfoList uses this same file name, so the two lists need different directories
        /// or each WriteTo replaces the other's file.
        /// </summary>
        public const string FileName = "0_v_v_0.dat";

        public readonly List<AttributeIconPackInfo> Items = new List<AttributeIconPackInfo>();

        public AttributeIconPackInfoList()
        {

        }

        public void LoadFrom(string path)
        {
            LoadFrom(ZALDENEX.IO.File.ReadAllBytes(path + "/" + FileName));
        }

        /// <summary>
        /// Pass bCompressed as false for bytes that are already inflated, such as ToBinary output;
        /// otherwise the buffer is zlib-inflated first.
        /// </summary>
        public void LoadFrom(byte[] data, bool bCompressed = true)
        {
            if (bCompressed)
            {
                data = ZlibStream.UncompressBuffer(data);
            }

            // Items is cleared before parsing, so a failed read leaves only the entries parsed so
            // far, and a count of zero or less yields an empty list.
            Items.Clear();

            using (var mem = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(mem))
                {
                    // The layout is a 32-bit count followed by that many 8-byte records; for a
                    // count of 2 the inflated buffer is 4 + 2 × 8 = 20 bytes.
                    var count = reader.ReadInt32();

                    for (int i = 0; i < count; ++i)
                    {
                        var info = new AttributeIconPackInfo();
                        info.Unpack(reader);
                        Items.Add(info);
                    }
                }
            }
        }

        public void WriteTo(string path)
        {
            ZALDENEX.IO.File.WriteAllBytes(path + "/" + FileName, ZlibStream.CompressBuffer(ToBinary()));
        }

        public byte[] ToBinary()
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

                // ToArray runs after disposing the writer has closed the stream. MemoryStream
                // still returns its contents once closed, and disposing the writer first ensures
                // every field has reached the stream.
                return stream.ToArray();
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

    public class AttributeIconPackDataInfo : AttributeIconPackInfo, IPackDataInfo
    {
        public string[] ImgIDList { get; protected set; }

        public AttributeIconPackDataInfo()
        {
            ImgIDList = new string[0];
        }

        /// <summary>
        /// Routes the virtual Pack to PackEx, so a reference of the base type still writes the
        /// image names.
        /// </summary>
        public override void Pack(BinaryWriter writer)
        {
            PackEx(writer);
        }

        /// <summary>
        /// The layout is ID, Version, a 32-bit name count, then each name as a BinaryWriter string
        /// (a 7-bit encoded length followed by UTF-8 bytes). For ID 3, Version 1 and the single
        /// name "a", that is 4 + 4 + 4 + 2 = 14 bytes.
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

        /// <summary>
        /// AttributeIconPackData overrides Unpack with a different format, so the compressed loader
        /// and ReadFrom call the private UnpackEx to keep this layout.
        /// </summary>
        public override void Unpack(BinaryReader reader)
        {
            UnpackEx(reader);
        }

        private void UnpackEx(BinaryReader reader)
        {
            base.Unpack(reader);

            ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                ImgIDList[i] = reader.ReadString();
            }
        }

        public const string FILE_EXTENSION = ".dat";

        public AttributeIconPackDataInfo LoadFrom(string rootDir, int id)
        {
            LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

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


        /// <summary>
        /// Writes the compressed PackEx layout to rootDir/ID, a name with no extension. On an
        /// AttributeIconPackData this records the bundle keys held in ImgIDList, not their bytes.
        /// </summary>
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
        /// Deletes each image file path/name.dat and then the info file rootDir/ID; a name rejected
        /// by IsRelativeName is skipped and left on disk.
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
                localPath = "/" + imgID + AttributeIconPackDataInfo.FILE_EXTENSION;
                ZALDENEX.IO.File.Delete(path + localPath);
            }

            ZALDENEX.IO.File.Delete(GetInfoDataLocalPath(rootDir));
        }

        /// <summary>
        /// Accepts only names that are non-empty, not rooted and have no ".." segment under either
        /// separator. "icons/a" passes, while "../a", "a\..\b" and "/a" do not; a "." segment is
        /// allowed.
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
        /// Reads one record embedded by WriteTo(BinaryWriter): a 32-bit size, then that many bytes
        /// in PackEx layout. Parsing a private copy moves the outer reader exactly size bytes on,
        /// however much UnpackEx consumes.
        /// </summary>
        public void ReadFrom(BinaryReader stream)
        {
            int size = stream.ReadInt32();
            byte[] data = stream.ReadBytes(size);

            using (MemoryStream mem = new MemoryStream(data))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    UnpackEx(reader);
                }
            }
        }

        /// <summary>
        /// Writes the uncompressed PackEx bytes behind their length, so the 14-byte example record
        /// from PackEx takes 18 bytes here.
        /// </summary>
        public void WriteTo(BinaryWriter stream)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(mem))
                {
                    PackEx(writer);
                }

                byte[] data = mem.ToArray();
                stream.Write(data.Length);
                stream.Write(data);
            }
        }

        int IPackDataInfo.ID
        {
            get
            {
                return ID;
            }
        }
    }

    public class AttributeIconPackData : AttributeIconPackDataInfo
    {
        public class ABundle
        {
            public byte[] data;
        }

        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public AttributeIconPackData()
        {

        }

        /// <summary>
        /// Writes each bundle to path/key.dat and skips keys that fail IsRelativeName. Only the
        /// image files are written here; the inherited WriteTo(rootDir) writes the info file.
        /// </summary>
        public void WriteTo(string rootDir, string path)
        {
            foreach (var data in ABundleList)
            {
                if (!IsRelativeName(data.Key))
                {
                    continue;
                }
                ZALDENEX.IO.File.WriteAllBytes(path + "/" + data.Key + FILE_EXTENSION, data.Value.data);
            }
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

        /// <summary>
        /// Reads the buffer as it is, with no zlib step, and dispatches to the Unpack override
        /// below.
        /// </summary>
        public override void LoadFrom(byte[] data)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(reader);
            }
        }

        /// <summary>
        /// The layout is ID, Version, a 32-bit count, then for each item a BinaryWriter string key,
        /// a 32-bit length and that many bytes. ImgIDList is rebuilt from the keys in read order,
        /// and a repeated key makes Dictionary.Add throw ArgumentException.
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
