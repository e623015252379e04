/*
 * Describes a model pack: ID, version and one ModelIDList string. The info is stored
 * zlib-compressed in rootDir/ID, or as a length-prefixed uncompressed record inside a larger
 * stream for PackDataInfoDB. The pack's block lives at path/ModelIDList.dat.
 */
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	public class ModelPackDataInfo : ModelPackInfo, IPackDataInfo
	{
		public const string FILE_EXTENSION = ".dat";

		public ModelPackDataInfo()
		{
			ModelIDList = string.Empty;
		}

		public string ModelIDList { get; protected set; }

		public override void Pack(BinaryWriter writer)
		{
			this.PackEx(writer);
		}
		private void PackEx(BinaryWriter writer)
		{
			base.Pack(writer);

			writer.Write(this.ModelIDList);
		}

		public override void Unpack(BinaryReader reader)
		{
			this.UnpackEx(reader);
		}
		/// <summary>
		/// Private and non-virtual, so the info file layout stays fixed even though ModelPackData
		/// overrides Unpack with its bundle layout.
		/// </summary>
		private void UnpackEx(BinaryReader reader)
		{
			base.Unpack(reader);

			this.ModelIDList = reader.ReadString();
		}

		public ModelPackDataInfo LoadFrom(string rootDir, int id)
		{
			// Called on a ModelPackData, this reaches its LoadFrom override, which reads
			// uncompressed bundle bytes instead.
			this.LoadFrom(File.ReadAllBytes(GetLocalPath(rootDir, id.ToString())));
			return this;
		}
		public virtual void LoadFrom(byte[] data)
		{
			data = ZlibStream.UncompressBuffer(data);
			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				this.UnpackEx(reader);
			}
		}
		public void WriteTo(string rootDir)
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
			var localPath = "/" + ModelIDList + FILE_EXTENSION;
			// The block is deleted only when its full path stays under path, so "../m", for
			// example, is skipped. The info file is deleted in every case.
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
			return GetLocalPath(rootDir, ID.ToString());
		}
		/// <summary>
		/// Example: rootDir "r" and id "5" give "r/5", with no extension.
		/// </summary>
		public static string GetLocalPath(string rootDir, string id)
		{
			return rootDir + "/" + id;
		}
		/// <summary>
		/// Reads an Int32 length, takes that many bytes and decodes them on their own stream, so a
		/// short record fails rather than reading into the next one.
		/// </summary>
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
		
		int IPackDataInfo.ID
		{
			get
			{
				return ID;
			}
		}
	}
}
