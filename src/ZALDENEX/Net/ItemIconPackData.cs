/*
 * Describes an item icon pack and stores its payload. ItemIconPackDataInfo serializes ID, version,
 * an Int32 count and the image ID strings. It stores them either zlib-compressed in a file named
 * by ID under a root directory, or as a length-prefixed record inside a larger stream, the form
 * PackDataInfoDB reads and writes. ItemIconPackData reads a richer layout in which each image ID
 * is followed by its byte block, and it writes each block to its own ".dat" file.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class ItemIconPackDataInfo : ItemIconPackInfo, IPackDataInfo
	{
		public const string FILE_EXTENSION = ".dat";

		public ItemIconPackDataInfo()
		{
			ImgIDList = new string[0];
		}

		public string[] ImgIDList { get; protected set; }

		public override void Pack(BinaryWriter writer)
		{
			this.PackEx(writer);
		}
		/// <summary>
		/// PackEx and UnpackEx are private and non-virtual, so the info file format stays fixed
		/// even when a subclass overrides Pack or Unpack with another layout.
		/// </summary>
		private void PackEx(BinaryWriter writer)
		{
			base.Pack(writer);

			writer.Write(this.ImgIDList.Length);

			for (int i = 0; i < ImgIDList.Length; i++)
			{
				writer.Write(ImgIDList[i]);
			}
		}

		public override void Unpack(BinaryReader reader)
		{
			this.UnpackEx(reader);
		}
		private void UnpackEx(BinaryReader reader)
		{
			base.Unpack(reader);

			this.ImgIDList = new string[reader.ReadInt32()];

			for (int i = 0; i < ImgIDList.Length; i++)
			{
				ImgIDList[i] = reader.ReadString();
			}
		}

		public ItemIconPackDataInfo LoadFrom(string rootDir, int id)
		{
			// On an ItemIconPackData this dispatches to its LoadFrom override, which reads the
			// bytes uncompressed in the bundle layout.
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
			foreach (var item in this.ImgIDList)
			{
				var localPath = "/" + item + FILE_EXTENSION;
				// Example: with path "/d" and image ID "../x", the full path "/x.dat" does not
				// start with "/d/", so that file is skipped and not deleted. The info file under
				// rootDir is deleted regardless.
				if (!IsInsideDir(path, path + localPath))
				{
					continue;
				}
				File.Delete(path + localPath);
			}

			File.Delete(GetInfoDataLocalPath(rootDir));
		}
		
		public string GetInfoDataLocalPath(string rootDir)
		{
			return GetLocalPath(rootDir, ID.ToString());
		}
		private static bool IsInsideDir(string dir, string filePath)
		{
			// The trailing separator keeps a sibling folder such as "/d2" from matching the root
			// "/d".
			var root = System.IO.Path.GetFullPath(dir + "/");
			return System.IO.Path.GetFullPath(filePath).StartsWith(root, System.StringComparison.Ordinal);
		}
		public static string GetLocalPath(string rootDir, string id)
		{
			return rootDir + "/" + id;
		}

		public void ReadFrom(BinaryReader stream)
		{
			// Record form: an Int32 byte length, then that many uncompressed bytes, as written by
			// WriteTo(BinaryWriter).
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
	public class ItemIconPackData : ItemIconPackDataInfo
	{
		public ItemIconPackData()
		{
		}
		
		public class ABundle
		{
		public byte[] data;
		}
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();
		
		public void WriteTo(string rootDir, string path)
		{
			foreach (var item in this.ABundleList)
			{
				var filePath = path + "/" + item.Key + FILE_EXTENSION;
				if (!IsInsideDir(path, filePath))
				{
					// DeletePackData skips such entries, but writing stops with an exception at
					// the first key whose file would fall outside path. Files written before that
					// key remain on disk.
					throw new System.IO.IOException("Pack entry lies outside of its folder: " + item.Key);
				}
				File.WriteAllBytes(filePath, item.Value.data);
			}
		}
		private static bool IsInsideDir(string dir, string filePath)
		{
			var root = System.IO.Path.GetFullPath(dir + "/");
			return System.IO.Path.GetFullPath(filePath).StartsWith(root, System.StringComparison.Ordinal);
		}

		public override void LoadFrom(byte[] data)
		{
			using (BinaryReader stream = new BinaryReader(new MemoryStream(data)))
			{
				Unpack(stream);
			}
		}
		public override void Unpack(BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			int imgIDOnlyCount = reader.ReadInt32();
			ImgIDList = new string[imgIDOnlyCount];
			ABundleList.Clear();
			string id;
			ABundle bundle;
			for (int i = 0; i < imgIDOnlyCount; ++i)
			{
				id = reader.ReadString();
				bundle = new ABundle();
				bundle.data = reader.ReadBytes(reader.ReadInt32());
				ImgIDList[i] = id;
				ABundleList.Add(id, bundle);
			}
		}
	}
}
