/*
 * Keeps a character pack's image ID list and a byte payload for each ID. Unpack fills both from
 * one uncompressed stream, LoadFrom passes a byte array to Unpack, and WriteTo saves each payload
 * to its own file through one batched write.
 */
using System.Linq;
using System.IO;
using ZALDENEX.IO;
using System.Collections.Generic;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class CharaPackData : CharaPackDataInfo
	{
        /// <summary>
        /// Keyed by image ID, with one entry for each ID that Unpack stored in ImgIDList.
        /// </summary>
        public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

        public class ABundle
        {
            public byte[] data;
        }

        public CharaPackData()
        {
        }
        
#region Export

		/// <summary>
		/// Both arrays are built by enumerating the same unchanged dictionary, so the paths and
		/// payloads line up by index; key "a1" under "out" becomes "out/a1.dat".
		/// </summary>
		public void WriteTo(string rootDir, string path)
		{
            File.WriteAllBytes(
                ABundleList.Select(i => path + "/" + i.Key + FILE_EXTENSION).ToArray(),
                ABundleList.Select(i => i.Value.data).ToArray() );
        }
#endregion // Export
        
#region Read
		
		/// <summary>
		/// Because LoadFrom(byte[]) is virtual, the inherited LoadFrom(rootDir, id) also lands here
		/// for a CharaPackData.
		/// </summary>
		public override void LoadFrom(byte[] data)
		{
			using(var stream = new BinaryReader(new MemoryStream(data)))
            {
                Unpack(stream);
            }
        }
        
        /// <summary>
        /// Layout: ID and Version as int32, an int32 count, then for each entry a length-prefixed
        /// string, an int32 byte length and that many bytes.
        /// </summary>
        public override void Unpack(System.IO.BinaryReader reader)
        {
            ID = reader.ReadInt32();
            Version = reader.ReadInt32();

            var count = reader.ReadInt32();

            ImgIDList = new string[count];
            // Cleared so that a later call replaces the entries; a repeated ID makes the Add below
            // throw.
            ABundleList.Clear();
            for (var i = 0; i < count; ++i)
            {
                var img_id = reader.ReadString();

                var ab = new ABundle();
                // The length comes first; a negative value throws, and a stream that ends early
                // yields a shorter array.
                ab.data = reader.ReadBytes(reader.ReadInt32());

                ImgIDList[i] = img_id;
                ABundleList.Add(img_id, ab);
            }
        }

#endregion // Read

    }
}
