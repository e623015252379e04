/*
 * Holds model pack records of an ID and a version. The list class saves them in FileName under a
 * directory as a zlib-compressed Int32 count followed by each record's two Int32 fields, and loads
 * them back into Items after clearing it.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using UnityEngine;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class ModelPackInfo
	{
		public ModelPackInfo(int id, int version)
		{
			this.ID = id;
			this.Version = version;
		}
		public ModelPackInfo()
		{
		}

		public int ID { get; protected set; }
		public int Version { get; protected set; }

		public virtual void Pack(BinaryWriter writer)
		{

			writer.Write(this.ID);
			writer.Write(this.Version);
		}
		/// <summary>
		/// Reads the 8 bytes Pack writes; ModelPackDataInfo reads its ModelIDList string right
		/// after them.
		/// </summary>
		public virtual void Unpack(BinaryReader reader)
		{
			this.ID = reader.ReadInt32();
			this.Version = reader.ReadInt32();
		}
		public void Dump()
		{
			var message = string.Empty;
			message += "ID      : " + this.ID + "\n";
			message += "Version : " + this.Version + "\n";

			Debug.Log(message);
		}
	}
	public class ModelPackInfoList
	{
		public const string FileName = "0_v_v_0.dat";
		public readonly List<ModelPackInfo> Items = new List<ModelPackInfo>();

		public void LoadFrom(string path)
		{
			// Always treats the file as compressed, which matches WriteTo.
			this.LoadFrom(File.ReadAllBytes(path + "/" + FileName), true);
		}
		public void LoadFrom(byte[] data, bool bCompressed = true)
		{
			if (bCompressed)
			{
				// Skip decompression only for bytes produced by ToBinary.
				data = ZlibStream.UncompressBuffer(data);
			}
			this.Items.Clear();
			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				var count = reader.ReadInt32();
				ModelPackInfo item;
				for (var index = 0; index < count; ++index)
				{
					item = new ModelPackInfo();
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
				// The count comes first so LoadFrom knows how many records to decode.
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
