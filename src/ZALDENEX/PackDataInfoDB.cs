/*
 * Keeps a list of pack info records with unique IDs and persists them as one zlib-compressed
 * block: an Int32 count followed by each record's own length-prefixed form from its ReadFrom and
 * WriteTo. The block is read from and written to dirPath/info.dat, or, when a data container is
 * set, stored in it under the key dirPath. IsUpdated tracks unsaved changes so that WriteTo can
 * skip writing when there are none.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ionic.Zlib;
using MeldavelMC.Unity;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX
{

	public class PackDataInfoDB<InfoType> where InfoType : IPackDataInfo, new()
	{
		private string dirPath = null;
		private DataFileContainer dataContainer = null;
		protected readonly List<InfoType> infoList = new List<InfoType>();

		public PackDataInfoDB(string _dirPath)
		{
			dirPath = _dirPath;
			// An empty path fails here on the index; otherwise a path such as "data" becomes
			// "data/".
			if (_dirPath[_dirPath.Length - 1] != '/')
			{
				dirPath = _dirPath + "/";
			}
			IsUpdated = false;
		}

		public bool IsUpdated
		{
			get;
			protected set;
		}

		public void Clear()
		{
			infoList.Clear();
			this.IsUpdated = false;
		}

		public virtual InfoType Get(int id)
		{
			return infoList.FirstOrDefault(i => i.ID == id);
		}
		public virtual void Add(InfoType info)
		{
			// A duplicate ID is ignored and leaves IsUpdated unchanged; the first record with that
			// ID stays.
			if (infoList.Any(i => i.ID == info.ID))
			{
				return;
			}
			infoList.Add(info);
			IsUpdated = true;
		}
		public virtual void Remove(int id)
		{
			var info = Get(id);
			// FirstOrDefault yields default when no record has the id; a null result leaves the
			// list and IsUpdated as they were.
			if (info == null) { return; }
			infoList.Remove(info);
			IsUpdated = true;
		}


		public void ReadFrom()
		{
			// Clearing first means a missing file gives an empty list with IsUpdated false.
			// Records read here bypass Add, so duplicates are not filtered and IsUpdated stays
			// false.
			this.Clear();
			if (false == IsFileExists(FilePath)) { return; }

			var datas = ReadAllBytes(FilePath);
			datas = ZlibStream.UncompressBuffer(datas);
			using (var ms = new MemoryStream(datas))
			using (var stream = new BinaryReader(ms))
			{
				var count = stream.ReadInt32();
				for (int i = 0; i < count; ++i)
				{
					var info = new InfoType();
					info.ReadFrom(stream);
					this.infoList.Add(info);
				}
			}
		}
		public void WriteTo()
		{
			if (false == IsUpdated)
			{
				return;
			}
			byte[] datas = null;
			using (var ms = new MemoryStream())
			using (var writer = new BinaryWriter(ms))
			{

				writer.Write(this.infoList.Count);

				foreach (var item in this.infoList)
				{
					item.WriteTo(writer);
				}
				datas = ms.ToArray();
			}

			WriteAllBytes(FilePath, ZlibStream.CompressBuffer(datas));

			this.IsUpdated = false;
		}

		private bool IsFileExists(string path)
		{
			if (null != dataContainer)
			{
				return dataContainer.Exists(path);
			}
			return File.Exists(path);
		}
		private byte[] ReadAllBytes(string path)
		{
			if (null != dataContainer)
			{
				return dataContainer.Get(path);
			}
			return File.ReadAllBytes(path);
		}
		private void WriteAllBytes(string path, byte[] data)
		{
			if (null != dataContainer)
			{
				dataContainer.Add(path, data);
			}
			else
			{
				File.WriteAllBytes(path, data);
			}
		}

		private string FilePath
		{
			get
			{
				if (null != dataContainer)
				{
					return dirPath;
				}
				return dirPath + "info.dat";
			}
		}
	}
}
