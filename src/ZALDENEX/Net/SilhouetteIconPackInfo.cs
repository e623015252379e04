/*
 * Holds a pack's ID and Version and serializes them as two 4-byte integers, ID first; subclasses
 * call these Pack and Unpack methods and then add their own fields.
 */
using System.IO;
using MeldavelMC.Unity;

namespace ZALDENEX.Net
{
    public class SilhouetteIconPackInfo
    {
        public int ID { get; protected set; }
        public int Version { get; protected set; }

        public SilhouetteIconPackInfo(int id, int version)
        {
            ID = id;
            Version = version;
        }

        public SilhouetteIconPackInfo()
        {
        }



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


        /// <summary>
        /// Logs both fields to the Unity console for debugging.
        /// </summary>
        public void Dump()
        {
            string str = string.Empty;
            str += "ID      : " + ID + "\n";
            str += "Version : " + Version + "\n";
            UnityEngine.Debug.Log(str);
        }

    }
}
