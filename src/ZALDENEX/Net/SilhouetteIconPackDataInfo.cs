/*
 * Holds the local record for one silhouette icon pack: the ID and Version from the base class plus
 * the names of the pack's image files. The info layout is the base fields, an int count and each
 * name as a length-prefixed string. PackEx and UnpackEx write and read this layout directly, so
 * SilhouetteIconPackData, which overrides Unpack with the downloaded pack layout, still writes its
 * info in this layout through both WriteTo overloads. On disk the info is zlib-compressed at
 * rootDir/ID with no extension, and image files sit in a separate path as name plus ".dat".
 * SilhouetteIconPackData parses a downloaded pack and writes each icon's bytes to its own file.
 */
using System.IO;
using MeldavelMC.Unity;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class SilhouetteIconPackDataInfo : SilhouetteIconPackInfo, IPackDataInfo
    {
        public const string FILE_EXTENSION = ".dat";

        public string[] ImgIDList { get; protected set; }

        public SilhouetteIconPackDataInfo()
        {
            ImgIDList = new string[0];
        }

        public override void Pack(BinaryWriter writer)
        {
            PackEx(writer);
        }

        void PackEx(BinaryWriter writer)
        {
            base.Pack(writer);
            writer.Write(ImgIDList.Length);
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                writer.Write(ImgIDList[i]);
            }
        }


        public override void Unpack(BinaryReader reader)
        {
            UnpackEx(reader);
        }

        void UnpackEx(BinaryReader reader)
        {
            base.Unpack(reader);

            // Reads the int count that PackEx wrote, then that many strings.
            ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                ImgIDList[i] = reader.ReadString();
            }
        }


        public SilhouetteIconPackDataInfo LoadFrom(string rootDir, int id)
        {
            // Reads the file at rootDir/id; id 12 gives rootDir + "/12". LoadFrom is virtual, so
            // on a SilhouetteIconPackData this parses the downloaded pack layout instead.
            LoadFrom(IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }


        public virtual void LoadFrom(byte[] data)
        {
            // WriteTo(rootDir) compresses info files, so they are inflated before parsing.
            data = ZlibStream.UncompressBuffer(data);
            using (MemoryStream ms = new MemoryStream(data))
            using (BinaryReader br = new BinaryReader(ms))
            {
                UnpackEx(br);
            }
        }


        public void WriteTo(string rootDir)
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                PackEx(bw);

                IO.File.WriteAllBytes(GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(ms.ToArray()));
            }
        }

        public void DeletePackData(string rootDir, string path)
        {
            foreach(string fileName in ImgIDList)
            {
                // Names that are empty, contain a slash or backslash, or are ".." are skipped
                // rather than deleted, so deletion stays inside path.
                if (!IsPlainFileName(fileName)) { continue; }
                string name = "/" + fileName + FILE_EXTENSION;
                IO.File.Delete(path + name);
            }

            // The info file is deleted last, after the image files it lists.
            IO.File.Delete(GetInfoDataLocalPath(rootDir));
        }

        public string GetInfoDataLocalPath(string rootDir)
        {
            return GetLocalPath(rootDir, ID.ToString());
        }

        public static string GetLocalPath(string rootDir, string id)
        {
            return rootDir + "/" + id;
        }

        private static bool IsPlainFileName(string name)
        {
            // A name passes only if it is non-empty, has no slash or backslash, is not "..", and
            // is unchanged by Path.GetFileName. "a" passes; "x/a" and ".." fail.
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(new[] { '/', '\\' }) < 0
                && name != ".."
                && Path.GetFileName(name) == name;
        }


        //================================================================================
        // public Member.
        //================================================================================
        public void ReadFrom(BinaryReader stream)
        {
            // Reads the form written by WriteTo(BinaryWriter): an int byte length followed by an
            // uncompressed info record. The length prefix lets several records share one stream.
            int length = stream.ReadInt32();
            byte[] data = stream.ReadBytes(length);
            using (MemoryStream ms = new MemoryStream(data))
            using (BinaryReader br = new BinaryReader(ms))
            {
                UnpackEx(br);
            }
        }
        public void WriteTo(BinaryWriter stream)
        {
            using (var ms = new MemoryStream())
            using (var bw = new BinaryWriter(ms))
            {
                PackEx(bw);
                byte[] data = ms.ToArray();
                stream.Write(data.Length);
                stream.Write(data);
            }
        }

        /// <summary>
        /// Explicit interface member that returns the base ID.
        /// </summary>
        int IPackDataInfo.ID { get { return base.ID; } }
    }


    public class SilhouetteIconPackData : SilhouetteIconPackDataInfo
    {
        /// <summary>
        /// Icon bytes keyed by icon name, filled by Unpack.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<string, ABundle> ABundleList
                        = new System.Collections.Generic.Dictionary<string, ABundle>();

        //================================================================================
        // public Member.
        //================================================================================
        public SilhouetteIconPackData() : base() { }

        public void WriteTo(string rootDir, string path)
        {
            foreach (var pair in ABundleList)
            {
                // Each icon is written to path/<name>.dat, the same name DeletePackData removes
                // later.
                IO.File.WriteAllBytes(path + "/" + pair.Key + FILE_EXTENSION, pair.Value.data);
            }
        }

        public override void LoadFrom(byte[] data)
        {
            // Downloaded pack data is parsed without zlib inflation, unlike the base LoadFrom.
            using (BinaryReader br = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(br);
            }
        }

        /// <summary>
        /// Downloaded layout: ID, Version, icon count, then for each icon a name string, an int
        /// byte length and that many bytes. Example: one 3-byte icon follows the three ints with
        /// its name, a 4-byte 3 and 3 data bytes.
        /// </summary>
        public override void Unpack(BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();
            int icoCount = reader.ReadInt32();
            ImgIDList = new string[icoCount];
            ABundleList.Clear();

            for (int i = 0; i < icoCount; ++i)
            {
                string iconName = reader.ReadString();
                // Names are checked before they become file names. A bad name aborts the whole
                // pack with InvalidDataException, and a repeated name makes Dictionary.Add throw.
                if (!IsIconFileName(iconName)) { throw new InvalidDataException("Invalid icon name: " + iconName); }
                ABundle assetBundle = new ABundle();

                assetBundle.data = reader.ReadBytes(reader.ReadInt32());

                ImgIDList[i] = iconName;
                ABundleList.Add(iconName, assetBundle);
            }
        }


        private static bool IsIconFileName(string name)
        {
            return !string.IsNullOrEmpty(name)
                && name.IndexOfAny(new[] { '/', '\\' }) < 0
                && name != ".."
                && Path.GetFileName(name) == name;
        }


        //================================================================================
        // Sub Class.
        //================================================================================
        public class ABundle
        {
            public byte[] data;
        }
    }
}
