/*
 * Holds pack records of an ID and a version and saves a list of them as one file. ToBinary writes
 * an Int32 count followed by each record's two Int32 fields, WriteTo zlib-compresses that into
 * FileName under the given directory, and LoadFrom reverses these steps. Items is replaced on each
 * load.
 */
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using ZALDENEX.IO;
using UnityEngine;
using File = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{

	public class EventPackInfo
	{
		public EventPackInfo(int id, int version)
		{
			this.ID = id;
			this.Version = version;
		}
		public EventPackInfo()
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
		/// Reads exactly the 8 bytes Pack writes, ID first, so the two methods must change
		/// together.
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
	public class EventPackInfoList
	{
		public const string FileName = "0_v_v_0.dat";
		public readonly List<EventPackInfo> Items = new List<EventPackInfo>();

		public void LoadFrom(string path)
		{
			// The path form always expects compressed data, which matches what WriteTo produces.
			this.LoadFrom(File.ReadAllBytes(path + "/" + FileName), true);
		}
		public void LoadFrom(byte[] data, bool bCompressed = true)
		{
			if (bCompressed)
			{
				data = ZlibStream.UncompressBuffer(data);
			}
			// Items is cleared before decoding, so a read that fails midway leaves only the
			// records decoded so far.
			this.Items.Clear();
			using (var ms = new MemoryStream(data))
			using (var reader = new BinaryReader(ms))
			{
				var count = reader.ReadInt32();
				EventPackInfo item;
				for (var index = 0; index < count; ++index)
				{
					item = new EventPackInfo();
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
