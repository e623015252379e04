/*
 * Keeps the list of icon pack ID/version records in one zlib-compressed file named FileName inside
 * a directory. ToBinary writes the item count and then each item's Pack output. LoadFrom
 * decompresses unless the flag says the bytes are raw and then reads that layout back, and WriteTo
 * compresses ToBinary's result.
 */
using System.Linq;
using System.IO;
using ZALDENEX.IO;
using System.Collections.Generic;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class CharaIconPackInfoList
	{
		public readonly List<CharaIconPackInfo> Items = new List<CharaIconPackInfo> ();

		public const string FileName = "0_v_v_0.dat";

		public CharaIconPackInfoList ()
		{
		}

		/// <summary>
		/// Loads from the specified path.
		/// </summary>
		/// <param name="path">Path</param>
		public void LoadFrom (string path)
		{
			// Always decompresses, matching WriteTo; path "cache" reads "cache/" + FileName.
			LoadFrom (File.ReadAllBytes (path + "/" + FileName), true);
		}

		/// <summary>
		/// Items is cleared first so the list is replaced; if parsing throws midway, only the
		/// records read so far remain.
		/// </summary>
		public void LoadFrom (byte[] data, bool bCompressed = true)
		{
			if (bCompressed)
				data = Ionic.Zlib.ZlibStream.UncompressBuffer (data);

			Items.Clear ();

			using (var stream = new MemoryStream (data))
			using (var reader = new BinaryReader (stream)) {
				var count = reader.ReadInt32 ();

				for (var i = 0; i < count; ++i) {
					// Each record is read as a plain info object of two int32 values.
					var info = new CharaIconPackInfo ();
					info.Unpack (reader);
					Items.Add (info);
				}
			}
		}

		public void WriteTo (string path)
		{
			File.WriteAllBytes (path + "/" + FileName, Ionic.Zlib.ZlibStream.CompressBuffer (ToBinary ()));
		}

		/// <summary>
		/// Example: one plain item gives a 4-byte count plus 8 bytes, 12 bytes before compression.
		/// </summary>
		public byte[] ToBinary ()
		{
			using (var stream = new MemoryStream ())
			using (var writer = new BinaryWriter (stream)) {
				writer.Write (Items.Count);
				foreach (var i in Items) {
					i.Pack (writer);
				}
				
				return stream.ToArray ();
			}
		}

		public void Dump ()
		{
			foreach (var i in Items)
				i.Dump ();
		}
	}
}
