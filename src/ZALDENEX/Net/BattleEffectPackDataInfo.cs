/*
 * Stores the image-name list of a battle effect pack on top of whatever BattleEffectPackInfo
 * packs, in two forms. One is a zlib-compressed info file at rootDir/ID; the other is an
 * uncompressed, length-prefixed record inside another stream, handled by ReadFrom and
 * WriteTo(BinaryWriter). DeletePackData removes the listed image files and then the info file.
 * Both forms share PackEx and UnpackEx, so changing either one changes both formats.
 */
using UnityEngine;

using System.IO;
using Ionic.Zlib;

namespace ZALDENEX.Net
{
    public class BattleEffectPackDataInfo : BattleEffectPackInfo, IPackDataInfo
    {
        public string[] ImgIDList { get; protected set; }

        public BattleEffectPackDataInfo()
        {
            ImgIDList = new string[0];
        }

        /// <summary>
        /// Forwards to PackEx, so the base-class fields are followed by the names even through a
        /// base-typed reference.
        /// </summary>
        public override void Pack(BinaryWriter writer)
        {
            PackEx(writer);
        }

        public override void Unpack(BinaryReader reader)
        {
            UnpackEx(reader);
        }

        public const string FILE_EXTENSION = ".dat";

        public BattleEffectPackDataInfo LoadFrom(string rootDir, int id)
        {
            LoadFrom(ZALDENEX.IO.File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
            return this;
        }

        /// <summary>
        /// Virtual so that a subclass can read a different layout; this version always inflates
        /// first.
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
        /// Image names that fail IsRelativeName are skipped rather than deleted; the info file
        /// under rootDir is removed after the images.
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
                localPath = "/" + imgID + BattleEffectPackDataInfo.FILE_EXTENSION;
                ZALDENEX.IO.File.Delete(path + localPath);
            }

            ZALDENEX.IO.File.Delete(GetInfoDataLocalPath(rootDir));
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

        public string GetInfoDataLocalPath(string rootDir)
        {
            return GetLocalPath(rootDir, ID.ToString());
        }

        public static string GetLocalPath(string rootDir, string id)
        {
            return rootDir + "/" + id;
        }

        /// <summary>
        /// base.Pack runs first, so the names follow the base fields; UnpackEx must keep the same
        /// order.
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

            ImgIDList = new string[reader.ReadInt32()];
            for (int i = 0; i < ImgIDList.Length; ++i)
            {
                ImgIDList[i] = reader.ReadString();
            }
        }

        /// <summary>
        /// The size prefix lets the outer reader pass over exactly one record: a record with 10
        /// data bytes moves the outer stream 14 bytes, whatever UnpackEx reads.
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
        /// Packs into a scratch stream first, because the length has to come before the data and is
        /// unknown until packing ends.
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

}
