/*
 * Gathers the split pieces of a map pack and joins them. Each piece decoded by Unpack adds one
 * block keyed by its ID and SplitID. The dictionary is not cleared between loads, so one instance
 * collects pieces across LoadFrom calls. Union then concatenates the blocks, replaces them with a
 * single entry named by MapIDList and writes it out through WriteTo. WriteToTemp instead saves an
 * undecoded piece under its ID and SplitID.
 */
using System.Collections.Generic;
using System.IO;
using ZALDENEX.IO;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class MapPackData : MapPackDataInfo
	{
		public MapPackData()
		{
		}
		
		public class ABundle
		{
		public byte[] data;
		}
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

		public override void LoadFrom(byte[] data)
		{
			using (BinaryReader stream = new BinaryReader(new MemoryStream(data)))
			{
				Unpack(stream);
			}
		}
		public override void WriteTo(string path)
		{
			foreach (var item in this.ABundleList)
			{
				var filePath = path + "/" + item.Key + MapPackDataInfo.FILE_EXTENSION;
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
		public void WriteToTemp(byte[] data, string rootDir, string path)
		{
			using (var reader = new BinaryReader(new MemoryStream(data)))
			{
				this.ID = reader.ReadInt32();
				this.Version = reader.ReadInt32();
				this.SplitID = reader.ReadInt32();
				this.SplitCount = reader.ReadInt32();
				
				var localPath = this.ID.ToString() + "_" + this.SplitID.ToString() + MapPackDataInfo.FILE_EXTENSION;
				// Only the four header Int32s are decoded; the whole piece, header included, is
				// written unchanged.
				File.WriteAllBytes(path + "/" + localPath, data);
			}
		}

		public override void Unpack(BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			this.SplitID = reader.ReadInt32();
			this.SplitCount = reader.ReadInt32();
			this.MapIDList = reader.ReadString();
			var id = reader.ReadString();
			// The stored key string only advances the reader. ID 7 with SplitID 2 gives the key
			// "7_2", and loading the same piece twice makes Add throw.
			id = ID + "_" + SplitID;
			var splitBundle = new ABundle();
			var size = reader.ReadInt32();
			splitBundle.data = reader.ReadBytes(size);
			ABundleList.Add(id, splitBundle);
		}
		public void Union(string path, System.Action<bool> didEnd)
		{
			try
			{
				int unionSize = 0;
				int unionCount = 0;
				foreach (var item in this.ABundleList)
				{
					unionCount++;
					unionSize += item.Value.data.Length;
				}
				int index = 0;

				var unionBundle = new byte[unionSize];

				// Blocks are copied in dictionary enumeration order. With pieces of 524288 and
				// 1000 bytes, the buffer is 525288 bytes and the second piece starts at offset
				// 524288.
				foreach (var item in this.ABundleList)
				{
					item.Value.data.CopyTo(unionBundle, index);
					index += item.Value.data.Length;
				}

				this.ABundleList.Clear();
				this.ABundleList.Add(this.MapIDList, new ABundle()
				{
					data = unionBundle,
				});
				this.WriteTo(path);
				this.ABundleList.Clear();
				unionBundle = null;
				// This call is inside the try, so an exception from the callback leads to a second
				// call with true.
				didEnd(false);
			}
			catch (System.Exception e)
			{
				UnityEngine.Debug.LogError("[MapPackData] ERROR !! Union : " + path + "\n" + e.Message);
				didEnd(true);
			}
		}
	}
}
