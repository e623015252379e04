/*
 * Decodes one item record from a five-entry MessagePack array: class code, item id, index, count
 * and use count. Each is stored XORed with 0x7D7D7D7D and unmasked by its property.
 */
using UnityEngine;
using MsgPack;

namespace ZALDENEX
{
	namespace Net
	{
		public class RocItem : IMsgPack
		{
			protected const byte XOR_BIT8 = 0x7D;
			protected const ushort XOR_BIT16 = 0x7D7D;
			protected const uint XOR_BIT32 = 0x7D7D7D7D;
			protected const ulong XOR_BIT64 = 0x7D7D7D7D7D7D7D7D;
			private int _ClassCode;
			private int _ItemId;
			private int _ItemIndex;
			private int _ItemCount;
			private int _UseCount;
			public int ClassCode { get { return _ClassCode ^ 0x7D7D7D7D; } set { _ClassCode = value ^ 0x7D7D7D7D; } }
			public int ItemId { get { return _ItemId ^ 0x7D7D7D7D; } set { _ItemId = value ^ 0x7D7D7D7D; } }
			public int ItemIndex { get { return _ItemIndex ^ 0x7D7D7D7D; } set { _ItemIndex = value ^ 0x7D7D7D7D; } }
			public int ItemCount { get { return _ItemCount ^ 0x7D7D7D7D; } set { _ItemCount = value ^ 0x7D7D7D7D; } }
			public int UseCount { get { return _UseCount ^ 0x7D7D7D7D; } set { _UseCount = value ^ 0x7D7D7D7D; } }
			/// <summary>
			/// Needs at least five entries. A null entry reads back as 0, and a floating value is
			/// rounded to the nearest int with halves going to even, so 2.5 becomes 2.
			/// </summary>
			public void Parse(object[] obj)
			{
				ClassCode = System.Convert.ToInt32(obj[0]);
				ItemId = System.Convert.ToInt32(obj[1]);
				ItemIndex = System.Convert.ToInt32(obj[2]);
				ItemCount = System.Convert.ToInt32(obj[3]);
				UseCount = System.Convert.ToInt32(obj[4]);
			}
		}
	}
}
