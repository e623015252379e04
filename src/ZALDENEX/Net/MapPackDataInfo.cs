/*
 * Describes one split piece of a map pack: the MapPackInfo fields plus a MapIDList string. The
 * info is kept zlib-compressed in a file named "ID_SplitID" under a root directory, or as a
 * length-prefixed uncompressed record in a larger stream for PackDataInfoDB. The piece's block
 * file is path/MapIDList.dat.
 */
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class MapPackDataInfo : MapPackInfo, IPackDataInfo, ISplitPackDataInfo
	{
		public const int SPLIT_SIZE = 1024 * 512;
		public const string FILE_EXTENSION = ".dat";
		
		public MapPackDataInfo()
		{
			MapIDList = string.Empty;
		}

		public string MapIDList { get; protected set; }

		public override void Pack(BinaryWriter writer)
		{
			this.PackEx(writer);
		}
		private void PackEx(BinaryWriter writer)
		{
			base.Pack(writer);

			writer.Write(this.MapIDList);
		}

		public override void Unpack(BinaryReader reader)
		{
			this.UnpackEx(reader);
		}
		/// <summary>
		/// Private and non-virtual, so loading and saving the info file keep this layout even
		/// though MapPackData overrides Unpack with a longer one.
		/// </summary>
		private void UnpackEx(BinaryReader reader)
		{
			base.Unpack(reader);

			this.MapIDList = reader.ReadString();
		}

		public MapPackDataInfo LoadFrom(string rootDir, int id, int splitid)
		{
			this.LoadFrom(File.ReadAllBytes(GetLocalPath(rootDir, id.ToString(), splitid.ToString())));
			return this;
		}
		/// <summary>
		/// Called through a MapPackData, this resolves to its override, which reads uncompressed
		/// piece bytes instead.
		/// </summary>
		public virtual void LoadFrom(byte[] data)
		{
			data = ZlibStream.UncompressBuffer(data);
			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				this.UnpackEx(reader);
			}
		}
		public virtual void WriteTo(string rootDir)
		{
			using (var ms = new MemoryStream())
			using (var writer = new BinaryWriter(ms))
			{
				this.PackEx(writer);
				File.WriteAllBytes(GetInfoDataLocalPath(rootDir), ZlibStream.CompressBuffer(ms.ToArray()));
			}
		}

		public void DeletePackData(string rootDir, string path)
		{
			var localPath = "/" + MapIDList + FILE_EXTENSION;
			// A MapIDList that leads outside path, such as "../m", skips this delete; the info
			// file is removed either way.
			if (IsInsideDir(path, path + localPath))
			{
				File.Delete(path + localPath);
			}
			File.Delete(GetInfoDataLocalPath(rootDir));
		}
		private static bool IsInsideDir(string dir, string filePath)
		{
			var root = System.IO.Path.GetFullPath(dir + "/");
			return System.IO.Path.GetFullPath(filePath).StartsWith(root, System.StringComparison.Ordinal);
		}
		
		public string GetInfoDataLocalPath(string rootDir)
		{
			return GetLocalPath(rootDir, ID.ToString(), SplitID.ToString());
		}
		/// <summary>
		/// Example: rootDir "r", id "7" and splitid "2" give "r/7_2", with no extension, unlike the
		/// ".dat" block files.
		/// </summary>
		public static string GetLocalPath(string rootDir, string id, string splitid)
		{
			return rootDir + "/" + id + "_" + splitid;
		}
		public void ReadFrom(BinaryReader stream)
		{
			var size = stream.ReadInt32();
			var data = stream.ReadBytes(size);

			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				this.UnpackEx(reader);
			}
		}
		/// <summary>
		/// Writes an Int32 length and then the packed bytes, the form ReadFrom expects.
		/// </summary>
		public void WriteTo(BinaryWriter stream)
		{
			using (var ms = new MemoryStream())
			using (var writer = new BinaryWriter(ms))
			{
				PackEx(writer);
				var data = ms.ToArray();
				stream.Write(data.Length);
				stream.Write(data);
			}
		}
		
		int ISplitPackDataInfo.SplitID
		{
			get
			{
				return SplitID;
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
