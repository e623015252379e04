/*
 * Adds an image ID list to the icon pack ID/version record. It saves or loads that record as a
 * zlib-compressed file at rootDir/ID, or as a length-prefixed block inside another stream. The
 * private PackEx and UnpackEx hold the single record layout, and the file and stream methods call
 * them rather than the virtual Pack and Unpack. DeletePackData removes each image file named in
 * ImgIDList and then the record file.
 */
using System.Linq;
using System.IO;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class CharaIconPackDataInfo : CharaIconPackInfo, IPackDataInfo
	{
		public CharaIconPackDataInfo()
		{
			// The empty array lets PackEx and DeletePackData run before anything is loaded without
			// a null reference.
			ImgIDList = new string[0];
		}

		public const string FILE_EXTENSION = ".dat";

		public string[] ImgIDList { get; protected set; }

		public override void Pack(System.IO.BinaryWriter writer)
		{
            PackEx(writer);
        }

		public override void Unpack(System.IO.BinaryReader reader)
        {
            UnpackEx(reader);
        }

#region File

		/// <summary>
		/// Reads rootDir + "/" + id, for example "icons/3", and returns this for chaining; the
		/// parsing is done by the virtual LoadFrom(byte[]).
		/// </summary>
		public CharaIconPackDataInfo LoadFrom(string rootDir, int id)
		{
			LoadFrom(File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
			return this;
		}

		/// <summary>
		/// Expects the zlib-compressed bytes that WriteTo(rootDir) writes.
		/// </summary>
		public virtual void LoadFrom(byte[] data)
		{
			data = Ionic.Zlib.ZlibStream.UncompressBuffer(data);

			using (var stream = new MemoryStream(data))
			using (var reader = new BinaryReader(stream)) {
				UnpackEx(reader);
			}
		}

		/// <summary>
		/// Uses the current ID as the file name, so LoadFrom(rootDir, ID) finds the same file.
		/// </summary>
		public void WriteTo(string rootDir)
		{
			using (var stream = new MemoryStream())
			using (var writer = new BinaryWriter(stream))
			{
				PackEx(writer);

				File.WriteAllBytes(GetInfoDataLocalPath(rootDir), Ionic.Zlib.ZlibStream.CompressBuffer(stream.ToArray()));
			}
		}

		/// <summary>
		/// Removes path + "/" + id + ".dat" for each loaded image ID and then rootDir/ID; with an
		/// empty list only the record file goes.
		/// </summary>
		public void DeletePackData(string rootDir, string path)
		{
			foreach (var id in ImgIDList) {
				string extension = "/" + id + FILE_EXTENSION;
				File.Delete(path + extension) ;
			}

			File.Delete(GetInfoDataLocalPath(rootDir));
		}

		public string GetInfoDataLocalPath(string rootDir)
		{
			return GetLocalPath(rootDir, ID.ToString());
		}

		/// <summary>
		/// Joins with "/" as given, without normalising: "data/" and "7" give "data//7".
		/// </summary>
		public static string GetLocalPath(string rootDir, string id)
		{
			return rootDir + "/" + id;
		}

		/// <summary>
		/// Layout: base ID and Version, an int32 count, then length-prefixed strings. Example: ID
		/// 5, Version 2 and IDs "a" and "bc" take 17 bytes.
		/// </summary>
		private void PackEx(BinaryWriter writer)
		{
			base.Pack(writer);
			writer.Write( ImgIDList.Length );
			for( int i = 0; i < ImgIDList.Length; ++i )
				writer.Write( ImgIDList[ i ] );
        }

		/// <summary>
		/// The layout stays fixed here even if a subclass overrides Unpack; a negative count throws
		/// on allocation.
		/// </summary>
		private void UnpackEx(BinaryReader reader)
		{
			base.Unpack( reader );
			ImgIDList = new string[ reader.ReadInt32() ];
			for( int i = 0; i < ImgIDList.Length; ++i )
				ImgIDList[ i ] = reader.ReadString();
        }

		/// <summary>
		/// Reads only the size-prefixed block through its own reader, so the outer stream moves
		/// exactly past the block.
		/// </summary>
		public void ReadFrom(System.IO.BinaryReader stream)
		{
			var size = stream.ReadInt32();
			var data = stream.ReadBytes(size);

			using (var infoStream = new MemoryStream(data))
			using (var infoReader = new BinaryReader(infoStream)) {
				UnpackEx(infoReader);
			}
		}

		/// <summary>
		/// Packs into a scratch buffer first to learn the length that has to precede it; a 17-byte
		/// record occupies 21 bytes, uncompressed.
		/// </summary>
		public void WriteTo(System.IO.BinaryWriter stream)
		{
			using (var infoStream = new MemoryStream())
			using (var infoWriter = new BinaryWriter(infoStream))
			{
				PackEx(infoWriter);

				var data = infoStream.ToArray();
				stream.Write(data.Length);
				stream.Write(data);
			}
		}

		/// <summary>
		/// Explicit interface member that returns the same ID to IPackDataInfo callers.
		/// </summary>
		int IPackDataInfo.ID
		{
			get { return ID; }
		}
		
#endregion // File

	}
}
