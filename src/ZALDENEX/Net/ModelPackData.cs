/*
 * Loads a model pack laid out as ID, version and an Int32 entry count, followed for each entry by
 * a name and a length-prefixed block. It keeps the blocks by name and writes each one to
 * path/name.dat. Writing stops with an exception at the first name whose file would fall outside
 * path.
 */
using System.Collections.Generic;
using System.IO;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class ModelPackData : ModelPackDataInfo
	{
		public ModelPackData()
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
			int length = reader.ReadInt32();
			ModelIDList = string.Empty;
			ABundleList.Clear();
			string id;
			ABundle bundle;
			for (int i = 0; i < length; ++i)
			{
				id = reader.ReadString();
				bundle = new ABundle();
				bundle.data = reader.ReadBytes(reader.ReadInt32());
				// Each entry overwrites ModelIDList, so it ends as the last entry's name, or stays
				// empty when the count is 0.
				ModelIDList = id;
				// Add throws if names repeat.
				ABundleList.Add(id, bundle);
			}
		}
	}
}
