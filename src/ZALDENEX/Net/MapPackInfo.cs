/*
 * Holds the header of one map pack piece: four Int32 fields, written and read in the order ID,
 * Version, SplitID, SplitCount. A list class saves such headers in FileName under a directory as a
 * zlib-compressed count followed by each header's 16 bytes.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using UnityEngine;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class MapPackInfo
	{
		public MapPackInfo(int id, int version, int splitid, int splitcount)
		{
			this.ID = id;
			this.Version = version;
			this.SplitID = splitid;
			// Stores one less than the count passed in, so a count of 3 is kept as 2. Unpack
			// restores the stored value as is, so this adjustment happens only here.
			this.SplitCount = splitcount - 1;
		}
		public MapPackInfo()
		{
		}

		public int ID { get; protected set; }
		public int Version { get; protected set; }
		public int SplitID { get; protected set; }
		public int SplitCount { get; protected set; }

		public virtual void Pack(BinaryWriter writer)
		{

			writer.Write(this.ID);
			writer.Write(this.Version);
			writer.Write(this.SplitID);
			writer.Write(this.SplitCount);
		}
		public virtual void Unpack(BinaryReader reader)
		{
			// MapPackDataInfo reads MapIDList right after these 16 bytes, and MapPackData.Unpack
			// reads the same four fields itself.
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
			this.SplitID = reader.ReadInt32();
			this.SplitCount = reader.ReadInt32();
		}
		public void Dump()
		{
			var message = string.Empty;
			message += "ID      : " + this.ID + "\n";
			message += "Version : " + this.Version + "\n";
			message += "SplitID    : " + this.SplitID + "\n";
			message += "SplitCount : " + this.SplitCount + "\n";

			Debug.Log(message);
		}
	}
	public class MapPackInfoList
	{
		public const string FileName = "0_v_v_0.dat";
		public readonly List<MapPackInfo> Items = new List<MapPackInfo>();

		public void LoadFrom(string path)
		{
			this.LoadFrom(File.ReadAllBytes(path + "/" + FileName), true);
		}
		public void LoadFrom(byte[] data, bool bCompressed = true)
		{
			if (bCompressed)
			{
				data = ZlibStream.UncompressBuffer(data);
			}
			// Items is cleared before decoding, so a read that fails midway leaves a partial list.
			this.Items.Clear();
			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				var count = reader.ReadInt32();
				MapPackInfo item;
				for (var index = 0; index < count; ++index)
				{
					item = new MapPackInfo();
					item.Unpack(reader);
					this.Items.Add(item);
				}
			}
		}
		public void WriteTo(string path)
		{
			File.WriteAllBytes(path + "/" + FileName, ZlibStream.CompressBuffer(this.ToBinary()));
		}
		public byte[] ToBinary()
		{
			using (var ms = new MemoryStream())
			using (var writer = new BinaryWriter(ms))
			{
				writer.Write(this.Items.Count);

				foreach (var item in this.Items)
				{
					item.Pack(writer);
				}

				return ms.ToArray();
			}
		}

		public void Dump()
		{
			foreach (var item in this.Items)
			{
				item.Dump();
			}
		}
	}
	
}
