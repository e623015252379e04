/*
 * Decodes a pack laid out as an Int32 ID, an Int32 version and an Int32 entry count, followed for
 * each entry by a string name and a length-prefixed byte block. The names go to ImgIDList in order
 * and the blocks into ABundleList, which WriteDataTo copies into a data container under the same
 * names.
 */
using System.Collections.Generic;
using System.IO;

namespace ZALDENEX.Net
{

	public class EventPackData : EventPackDataInfo
	{
		public EventPackData()
		{
		}

		public class ABundle
		{
		public byte[] data;
		}
		public readonly Dictionary<string, ABundle> ABundleList = new Dictionary<string, ABundle>();

		public void WriteDataTo(MeldavelMC.Unity.DataFileContainer dataContainer)
		{
			foreach (var item in ABundleList)
			{
				dataContainer.Add(item.Key, item.Value.data);
			}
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
				// Add throws if two entries share a name.
				ABundleList.Add(id, bundle);
			}
		}
	}
}
