/*
 * Keeps a pack's image ID list together with a byte payload for each ID. Unpack fills both from
 * one uncompressed stream, LoadFrom wraps a byte array for Unpack, and WriteTo saves each payload
 * as its own file in the given directory.
 */
using System.IO;
using ZALDENEX.IO;
using System.Collections.Generic;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class BattleEffectPackData : BattleEffectPackDataInfo
	{
        /// <summary>
        /// Keyed by image ID, with one entry for each ID that Unpack put into ImgIDList.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public class ABundle
        {
            public byte[] data;
        }

        public BattleEffectPackData()
        {
        }
        
#region Export

		/// <summary>
		/// Writes one file per entry, named path + "/" + key + FILE_EXTENSION.
		/// </summary>
		public void WriteTo(string rootDir, string path)
		{
            foreach(var i in ABundleList)
                File.WriteAllBytes( path + "/" + i.Key + FILE_EXTENSION, i.Value.data );
        }
#endregion // Export
        
#region Read
		
		public override void LoadFrom(byte[] data)
		{
			using(var stream = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(stream);
            }
        }
        
        /// <summary>
        /// Layout: ID and Version as int32, an int32 entry count, then for each entry a
        /// length-prefixed string ID, an int32 byte length and that many bytes.
        /// </summary>
        public override void Unpack(System.IO.BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();

            var count = reader.ReadInt32();

            ImgIDList = new string[count];
            // Clearing first makes a second Unpack replace the earlier entries rather than merge
            // with them.
            ABundleList.Clear();
            for (var i = 0; i < count; ++i)
            {
                var img_id = reader.ReadString();

                var ab = new ABundle();
                // The int32 length is read before the bytes; ReadBytes returns a shorter array if
                // the stream ends early.
                ab.data = reader.ReadBytes(reader.ReadInt32());

                ImgIDList[i] = img_id;
                // A repeated image ID makes Dictionary.Add throw, and the entries read so far stay
                // in place.
                ABundleList.Add(img_id, ab);
            }
        }

#endregion // Read

    }
}
