/*
 * Decodes one hunt log entry from a four-entry MessagePack array. The three ints are stored XORed
 * with 0x7D7D7D7D and unmasked by their properties, while Name is kept as plain text.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocHuntHuntlog : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _HuntTemplateId;
			private int _CardTemplateId;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public string Name { get; protected set; }
			public int HuntTemplateId { get { return _HuntTemplateId ^ 0x7D7D7D7D; } set { _HuntTemplateId = value ^ 0x7D7D7D7D; } }
			public int CardTemplateId { get { return _CardTemplateId ^ 0x7D7D7D7D; } set { _CardTemplateId = value ^ 0x7D7D7D7D; } }
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				// The name arrives as raw bytes and is read as UTF-8. If obj[1] is not a byte[],
				// the as cast gives null and GetString throws.
				Name = System.Text.Encoding.UTF8.GetString(obj[1] as byte[]);
				HuntTemplateId = System.Convert.ToInt32(obj[2]);
				CardTemplateId = System.Convert.ToInt32(obj[3]);
			}
		}
	}
}
